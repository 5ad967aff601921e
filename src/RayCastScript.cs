/*
 * Casts a leftward ray each frame up to distanceRaycast against TargetLayer and, on a hit, checks
 * whether the frame count is a multiple of 360.
 */
using UnityEngine;

public class RayCastScript : MonoBehaviour
{

    [SerializeField] private LayerMask TargetLayer;
    public float distanceRaycast;

    // Update is called once per frame
    void Update() {
        RaycastHit2D hitInfo = Physics2D.Raycast(transform.position, Vector2.left, distanceRaycast, TargetLayer);
        if (hitInfo) {
            if (Time.frameCount % 360 == 0) {
              
          }
        }
    }
}
