/*
 * Moves a fired bullet along its forward axis while the game is running, and each physics step
 * casts a ray from the main camera through the bullet against layer 8 only. An Enemy hit receives
 * damage from PlaneMaster and an optional flash. Bullets that hit, or that leave the view, go back
 * through BulletMaster.
 */
using UnityEngine;

public class LineBullet : MonoBehaviour {

    //velocity
    public float speed = 150f;

    //damage
    public int damage = 5;

    //flash
    public Transform ParticleFlash;

    private Vector3 viewportPoint;

    private Transform thisTransform;
    private Transform _camera;

    public float speedUp;

    void Start() {
        thisTransform = transform;
        _camera = Camera.mainCamera.transform;

    }

    void FixedUpdate() {
        switch (Master.gameState) {
            case GameState.Ready:
                break;
            case GameState.Running:
                //ray test

                RayTest();
                if (PlaneMaster.PowerLevel >= 4) {
                    // From power level 4 the speed is scaled by 1 + speedUp: speed 150 with
                    // speedUp 0.5 gives 225 units per second.
                    thisTransform.Translate(thisTransform.forward * (speed + (speed * speedUp)) * Time.deltaTime, Space.World);
                }
                else {
                    thisTransform.Translate(thisTransform.forward * speed * Time.deltaTime, Space.World);
                }

                //destroy
                viewportPoint = Camera.mainCamera.WorldToViewportPoint(thisTransform.position);
                // The top bound is 0.9 of the view height, while the sides allow 0.1 beyond the
                // screen edges.
                if (viewportPoint.y > .9f || viewportPoint.y < 0.0f ||
                    viewportPoint.x < -0.1f || viewportPoint.x > 1.1f) {
                    BulletMaster.DestroyBullet(gameObject);
                }
                break;
            case GameState.Pause:
                break;
            case GameState.LevelOver:
                break;
            case GameState.GameOver:
                break;
        }
    }

    private RaycastHit hit;

    void RayTest() {
        if (_camera == null) {
            _camera = Camera.mainCamera.transform;
        }

        // The hit is the first layer-8 collider within 1000 units on the camera-to-bullet line, so
        // it depends on screen overlap rather than on depth.
        if (Physics.Raycast(_camera.position, thisTransform.position - _camera.position, out hit, 1000.0f, 1 << 8)) {
            if (hit.collider.tag == "Enemy") {
                hit.transform.gameObject.SendMessage("ApplyDamage", PlaneMaster.getDamage() + PlaneMaster.Power);

                if (ParticleFlash) {
                    Instantiate(ParticleFlash, hit.point, Quaternion.identity);
                }

                BulletMaster.DestroyBullet(gameObject);
            }
        }
    }
}
