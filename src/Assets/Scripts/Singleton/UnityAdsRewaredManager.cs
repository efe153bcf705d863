/*
 * Declares an empty singleton component on GSingletonMono with no members.
 */
using UnityEngine;

public class UnityAdsRewaredManager : GSingletonMono<UnityAdsRewaredManager> {
}
