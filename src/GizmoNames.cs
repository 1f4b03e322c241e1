/*
 * An empty MonoBehaviour, so attaching it adds no behaviour from this code.
 */
using UnityEngine;

public class GizmoNames : MonoBehaviour {

}
