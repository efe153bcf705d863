/*
 * Declares an empty singleton component on GSingletonMono with no members.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public class GPermissionManager : GSingletonMono<GPermissionManager> {
}
