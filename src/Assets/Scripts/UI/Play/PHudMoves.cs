/*
 * Shows remaining moves, the score, a score progress slider and three grade markers for the
 * current map. Init places the markers along the slider from the map's step percentages. SetScore
 * turns the score into a slider fraction and a grade, and swaps the rating prefab when the grade
 * changes. moveInc adds moves one at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PHudMoves : PUIBase
{
    public GameObject	holderGrade;
    public UILabel		lbMoves;
    public UILabel		lbScore;
    public UISprite		sprScoreRating;
    [Tooltip("Use Only Main")]
    public UISlider		sldScore;
    public UISprite[]	sprGrade;

    const float GRADE_POS_BEGIN	= -48;
    const float GRADE_POS_WIDTH	= 96;

    string[]		gradeName	= new string[] { string.Empty, "ScoreRate1" , "ScoreRate2", "ScoreRate3" };
    GameObject      goGrade;
    int				prevGrade;
    int				mapScore;
    int[]			step;

    public int moveInc
    {
        set
        {
            StartCoroutine(OnMoveInc(value));
        }
    }
	public void Init()
	{
        prevGrade                   = 0;
		mapScore					= GSingletonMono<PBlockManager>.Inst.map.score;
		step						= GSingletonMono<PBlockManager>.Inst.map.step;

		for(int i = 0; i < 3; ++i)
		{
			Vector2 vPos			= sprGrade[i].transform.localPosition;
			// Maps a 0 to 100 percentage onto x from -48 to 48; step 50 gives -48 + 0.5 * 96 = 0.
			vPos.x					= GRADE_POS_BEGIN + step[i] / 100f * GRADE_POS_WIDTH;
			sprGrade[i].transform.localPosition	= vPos;
		}
    }

    public void SetMoves(int moves)
    {
        lbMoves.text = moves.ToString();
    }

	public void SetScore(int score)
	{
        lbScore.text = score.ToString("N0");
		mapScore = GSingletonMono<PBlockManager>.Inst.map.score;
		// This is float division, so a map score of 0 gives Infinity or NaN instead of throwing.
		sldScore.value = (float)score / mapScore;
		
		int	grade		= GetGrade();
        if (prevGrade == grade) return;
        prevGrade = grade;
        if (0 == grade)
        {
            sprScoreRating.enabled = false;
            return;
        }
        if (null != goGrade) Destroy(goGrade); 
        goGrade = CreateScoreRating(grade);
    }

    GameObject CreateScoreRating(int grade)
    {
        string prefabName = string.Format("Prefabs/Score Rating-{0}", grade);
        GameObject goRating = (GameObject)Instantiate(Resources.Load(prefabName));
        Transform tm = goRating.transform;
        tm.parent = holderGrade.transform;
        tm.localPosition = Vector3.zero;
        tm.localRotation = Quaternion.identity;
        tm.localScale = Vector3.one;
        return goRating;
    }

    int GetGrade()
    {
        // Checks the highest threshold first: with steps 30, 60, 90 and the slider at 0.75, the
        // value 75 fails 90, passes 60 and returns grade 2.
        int scorePercent = (int)(sldScore.value * 100);

        for(int i = 2; i >= 0; --i)
        {
            if(scorePercent >= step[i]) { return i+1; }
        }
        return 0;
    }

    private IEnumerator OnMoveInc(int nValue)
    {
        // Adds one move every 0.1 seconds, so moveInc = 5 takes about half a second.
        for (int i = 0; i < nValue; i++)
        {
            GSingletonMono<PPlayManager>.Inst.moveLimit += 1;
            yield return new WaitForSeconds(0.1f);
        }
    }
}
