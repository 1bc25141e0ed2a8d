/*
 * Empty MonoBehaviour with no members; attaching it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.UI;

public class danhsachbande : MonoBehaviour
{
}
