/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using Facebook.Unity;
using UnityEngine.UI;
using GUIAnimator;

public class LobbyCanvas : MonoBehaviour
{

}
