/*
 * Empty MonoBehaviour base that UserInterface derives from.
 */
using UnityEngine;

public class ParentInterface : MonoBehaviour {
}
