/*
 * Sits on "AppManager"; UpgradePlaneButton looks it up, but nothing is called on it.
 */
using UnityEngine;

public class UpgradeValuesLoader : MonoBehaviour 
{
}
