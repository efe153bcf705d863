/*
 * A singleton with no members of its own; it has only what GSingletonMono gives it.
 */
using UnityEngine;

public class FBAdsManager : GSingletonMono<FBAdsManager> {
}
