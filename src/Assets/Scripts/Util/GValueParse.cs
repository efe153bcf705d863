/// <summary>
/// Parses ints and bools without throwing; text that fails, including null, gives 0 or false.
/// </summary>
public static class GValueParse
{
    public static int IntParse(string str)
    {
        int value = 0;
        int.TryParse(str, out value);
        return value;
    }

    public static bool BoolParse(string str)
    {
        bool value = false;
        bool.TryParse(str, out value);
        return value;
    }
}
