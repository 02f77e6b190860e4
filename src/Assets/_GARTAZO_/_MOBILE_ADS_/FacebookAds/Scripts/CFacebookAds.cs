/*
 * Imports the Facebook SDK namespace; the declared class has no members.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class CFacebookAds {
}
