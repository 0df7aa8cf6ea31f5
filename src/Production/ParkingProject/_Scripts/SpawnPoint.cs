/*
 * Draws an editor gizmo: a red arrow along the transform's forward direction and a red 2 x 1 x 14
 * box rotated with the transform. Both are offset one unit back along forward and one unit up from
 * its position.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;

public class SpawnPoint : MonoBehaviour {

    protected virtual void OnDrawGizmos()
    {
        DebugExtension.DrawArrow(transform.position-transform.forward+transform.up, transform.rotation*Vector3.forward, Color.red);
        Matrix4x4 _rotationMatrix = Matrix4x4.TRS(transform.position - transform.forward + transform.up, transform.rotation, Vector3.one);
        DebugExtension.DebugLocalCube(_rotationMatrix, new Vector3(2, 1, 14), Color.red);
    }

}
