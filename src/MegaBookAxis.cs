/*
 * Lists the three spatial axes in an enum that Unity can serialize.
 */
using UnityEngine;

[System.Serializable]
public enum MegaBookAxis
{
	X,
	Y,
	Z
}
