/*
 * Drives the player's automatic fire. Each frame, while the game is running and the plane is in
 * its invincible, war or shield state, it picks a volley coroutine from the shared PlaneMaster
 * power type and power level. That coroutine waits a fixed delay, spawns bullets through
 * BulletMaster and then re-arms firing. The _isStart flag is the only link between Update and the
 * coroutines, so at most one volley from this component is pending at once and each coroutine's
 * delay sets the fire rate. Spawn positions come from the Fire_point transforms, and every
 * direction is the plane's yaw plus a fixed angle offset.
 */
using UnityEngine;
using System.Collections;

public class PlaneBullet : MonoBehaviour {

    /// <summary>
    /// Spawn points indexed 0, 1 and 2 by the coroutines; the wider patterns need at least three
    /// entries, while line level 1 and the First patterns read only index 0.
    /// </summary>
    public Transform[] Fire_point;
    private Transform _thisTransform;

    /// <summary>
    /// Inspector choice copied into the static PlaneMaster.powerType on Start; PlaneFire reads the
    /// static value, so a later change made elsewhere overrides this field.
    /// </summary>
    public PowerType powerType;

    /// <summary>
    /// True from the moment a volley coroutine is started until it has fired; while it is set,
    /// PlaneFire starts nothing, which keeps one pending volley at a time.
    /// </summary>
    private bool _isStart;

    private void Start() {
        // Publishes this component's pattern as the shared power type; if several PlaneBullet
        // components start, the last one to run Start wins.
        PlaneMaster.powerType = powerType;
        
        // Cached transform that every coroutine reads for the plane's yaw at the moment its volley
        // fires, not at the moment the coroutine started.
        _thisTransform = transform;
    }

    private void Update() {
        switch (Master.gameState) {
            case GameState.Ready:
                break;
            case GameState.Running:
                // Firing needs both the Running game state and one of these three plane states; in
                // any other state no new volley starts, though one already waiting still fires.
                if (PlaneMaster.planeState == PlaneState.PlaneInvincible ||
                    PlaneMaster.planeState == PlaneState.PlaneWar ||
                    PlaneMaster.planeState == PlaneState.PlaneShield)
                {
                    PlaneFire();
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

    /// <summary>
    /// Chooses the coroutine by name from the type and the level; levels outside 1 to 5, or a power
    /// type with no case here, start nothing. Because StartCoroutine is given a string, renaming a
    /// coroutine method breaks firing at run time rather than at compile time. A change of type or
    /// level takes effect on the next volley, since a pending coroutine keeps the pattern it was
    /// started with.
    /// </summary>
    private void PlaneFire() {
        switch (PlaneMaster.powerType) {
            // Line patterns: parallel shots that all fly straight ahead.
            case PowerType.FIRETYPE_LINE:
                switch (PlaneMaster.PowerLevel) {
                    case 1:
                        // The check and the set sit side by side, so Update, which runs every
                        // frame, cannot start a second coroutine while one is still waiting.
                        if (!_isStart) {
                            StartCoroutine("CreateLineBullet1");
                            _isStart = true;
                        }
                        break;
                    case 2:
                        if (!_isStart) {
                            StartCoroutine("CreateLineBullet2");
                            _isStart = true;
                        }
                        break;
                    case 3:
                        if (!_isStart) {
                            StartCoroutine("CreateLineBullet3");
                            _isStart = true;
                        }
                        break;
                    case 4:
                        if (!_isStart) {
                            StartCoroutine("CreateLineBullet4");
                            _isStart = true;
                        }
                        break;
                    case 5:
                        if (!_isStart) {
                            StartCoroutine("CreateLineBullet5");
                            _isStart = true;
                        }
                        break;
                }
                break;
            // Sector patterns: fans built from small ±5 and ±10 degree yaw offsets.
            case PowerType.FIRETYPE_SECTOR:
                switch (PlaneMaster.PowerLevel) {
                    case 1:
                        if (!_isStart) {
                            StartCoroutine("CreateSectorBullet1");
                            _isStart = true;
                        }
                        break;
                    case 2:
                        if (!_isStart) {
                            StartCoroutine("CreateSectorBullet2");
                            _isStart = true;
                        }
                        break;
                    case 3:
                        if (!_isStart) {
                            StartCoroutine("CreateSectorBullet3");
                            _isStart = true;
                        }
                        break;
                    case 4:
                        if (!_isStart) {
                            StartCoroutine("CreateSectorBullet4");
                            _isStart = true;
                        }
                        break;
                    case 5:
                        if (!_isStart) {
                            StartCoroutine("CreateSectorBullet5");
                            _isStart = true;
                        }
                        break;
                }

                break;

            // First patterns: one straight shot per volley, with the level shortening only the
            // delay.
            case PowerType.FIRST:
                switch (PlaneMaster.PowerLevel) {
                    case 1:
                        if (!_isStart) {
                            StartCoroutine("CreateFirst1");
                            _isStart = true;
                        }
                        break;
                    case 2:
                        if (!_isStart) {
                            StartCoroutine("CreateFirst2");
                            _isStart = true;
                        }
                        break;
                    case 3:
                        if (!_isStart) {
                            StartCoroutine("CreateFirst3");
                            _isStart = true;
                        }
                        break;
                    case 4:
                        if (!_isStart) {
                            StartCoroutine("CreateFirst4");
                            _isStart = true;
                        }
                        break;
                    case 5:
                        if (!_isStart) {
                            StartCoroutine("CreateFirst5");
                            _isStart = true;
                        }
                        break;
                }
                break;
                
            // Comprehensive patterns: a forward fan plus two shots at ±140 degrees, which angle
            // backward toward the rear quarters.
            case PowerType.COMPREHENSIVE:
                switch (PlaneMaster.PowerLevel)
                {
                    case 1:
                        if (!_isStart)
                        {
                            StartCoroutine("CreateComprehensive1");
                            _isStart = true;
                        }
                        break;
                    case 2:
                        if (!_isStart)
                        {
                            StartCoroutine("CreateComprehensive2");
                            _isStart = true;
                        }
                        break;
                    case 3:
                        if (!_isStart)
                        {
                            StartCoroutine("CreateComprehensive3");
                            _isStart = true;
                        }
                        break;
                    case 4:
                        if (!_isStart)
                        {
                            StartCoroutine("CreateComprehensive4");
                            _isStart = true;
                        }
                        break;
                    case 5:
                        if (!_isStart)
                        {
                            StartCoroutine("CreateComprehensive5");
                            _isStart = true;
                        }
                        break;
                }
                break;
        }
    }

    //one bullet
    public IEnumerator CreateLineBullet1() {
        // Waits 0.15 s, fires once from point 0, then clears _isStart so the next Update can start
        // another volley; at 0.15 s this gives at most about 6.7 volleys per second, a little less
        // once frame timing is added.
        yield return new WaitForSeconds(.15F);
        
        // Quaternion.Euler(0, yaw, 0) keeps only the plane's yaw, so pitch or roll of the plane
        // never tilts the bullets out of the horizontal plane.
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y,0));
        _isStart = false;
    }

    public IEnumerator CreateLineBullet2() {
        // Two parallel shots from the side points 1 and 2, with no centre shot.
        yield return new WaitForSeconds(.15F);
        
        BulletMaster.Instantiate(Fire_point[1].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        BulletMaster.Instantiate(Fire_point[2].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        _isStart = false;
    }

    public IEnumerator CreateLineBullet3() {
        // Three parallel shots from points 0, 1 and 2.
        yield return new WaitForSeconds(.15F);
        
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        BulletMaster.Instantiate(Fire_point[1].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        BulletMaster.Instantiate(Fire_point[2].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        _isStart = false;
    }

    public IEnumerator CreateLineBullet4() {
        // Same three shots and 0.15 s delay as level 3, so the pattern itself does not change
        // here; LineBullet applies its speedUp boost from level 4.
        yield return new WaitForSeconds(.15F);
        
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        BulletMaster.Instantiate(Fire_point[1].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        BulletMaster.Instantiate(Fire_point[2].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        _isStart = false;
    }

    public IEnumerator CreateLineBullet5() {
        // Same three shots with the delay cut to 0.1 s, raising the rate from about 6.7 to about
        // 10 volleys per second.
        yield return new WaitForSeconds(.1F);
        
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        BulletMaster.Instantiate(Fire_point[1].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        BulletMaster.Instantiate(Fire_point[2].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        _isStart = false;
    }

    public IEnumerator CreateSectorBullet1() {
        // Sector level 1 has no fan yet: two straight shots from points 1 and 2.
        yield return new WaitForSeconds(.15F);
        
        BulletMaster.Instantiate(Fire_point[1].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        BulletMaster.Instantiate(Fire_point[2].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        _isStart = false;
    }

    public IEnumerator CreateSectorBullet2() {
        // Three shots: straight from point 0, and from points 1 and 2 turned 10 degrees to either
        // side.
        yield return new WaitForSeconds(.15F);
        
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        // Right-multiplying by Euler(0, -10, 0) turns the yaw-only rotation 10 degrees to the
        // left; with a plane yaw of 0 the bullet heads at yaw -10, that is 350.
        BulletMaster.Instantiate(Fire_point[1].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0) *
            Quaternion.Euler(0, -10, 0));
        BulletMaster.Instantiate(Fire_point[2].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0) *
            Quaternion.Euler(0, 10, 0));
        _isStart = false;
    }

    public IEnumerator CreateSectorBullet3() {
        yield return new WaitForSeconds(.15F);
        
        // Five shots: point 0 fires straight and at ±5 degrees, and points 1 and 2 fire at -10 and
        // +10, so the fan spans 20 degrees.
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));

        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0) *
            Quaternion.Euler(0, -5, 0));
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0) *
            Quaternion.Euler(0, 5, 0));

        BulletMaster.Instantiate(Fire_point[1].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0) *
            Quaternion.Euler(0, -10, 0));
        BulletMaster.Instantiate(Fire_point[2].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0) *
            Quaternion.Euler(0, 10, 0));
        _isStart = false;
    }

    public IEnumerator CreateSectorBullet4() {
        // Same five-shot fan and delay as level 3.
        yield return new WaitForSeconds(.15F);
        
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0) *
            Quaternion.Euler(0, -5, 0));
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0) *
            Quaternion.Euler(0, 5, 0));

        BulletMaster.Instantiate(Fire_point[1].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0) *
            Quaternion.Euler(0, -10, 0));
        BulletMaster.Instantiate(Fire_point[2].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0) *
            Quaternion.Euler(0, 10, 0));
        _isStart = false;
    }

    public IEnumerator CreateSectorBullet5() {
        // The level 3 fan with the delay cut to 0.1 s.
        yield return new WaitForSeconds(.1F);
        
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0) *
            Quaternion.Euler(0, -5, 0));
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0) *
            Quaternion.Euler(0, 5, 0));

        BulletMaster.Instantiate(Fire_point[1].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0) *
            Quaternion.Euler(0, -10, 0));
        BulletMaster.Instantiate(Fire_point[2].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0) *
            Quaternion.Euler(0, 10, 0));
        _isStart = false;
    }

    public IEnumerator CreateFirst1() {
        // First patterns fire a single straight shot from point 0; the delay drops by 0.03 s per
        // level, from 0.15 s here down to 0.03 s at level 5.
        yield return new WaitForSeconds(.15F);
        
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        _isStart = false;
    }
    public IEnumerator CreateFirst2()
    {
        // A 0.12 s wait gives at most about 8.3 volleys per second.
        yield return new WaitForSeconds(.12F);

        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        _isStart = false;
    }
    public IEnumerator CreateFirst3()
    {
        // A 0.09 s wait gives at most about 11 volleys per second.
        yield return new WaitForSeconds(.09F);

        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        _isStart = false;
    }
    public IEnumerator CreateFirst4()
    {
        // A 0.06 s wait gives at most about 16.7 volleys per second.
        yield return new WaitForSeconds(.06F);

        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        _isStart = false;
    }
    public IEnumerator CreateFirst5()
    {
        // At 0.03 s the frame rate dominates: at 60 fps the wait ends on the second frame after
        // starting and the next coroutine starts on a following Update, so a volley comes roughly
        // every third frame, about 20 per second.
        yield return new WaitForSeconds(.03F);

        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        _isStart = false;
    }
    public IEnumerator CreateComprehensive1() {
        // Four shots every 0.2 s: straight from points 1 and 2, plus two from point 0 at -140 and
        // +140 degrees, which point backward to the rear left and the rear right.
        yield return new WaitForSeconds(.2f);
        
        BulletMaster.Instantiate(Fire_point[1].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        BulletMaster.Instantiate(Fire_point[2].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, -140, 0));
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, 140, 0));
        
        _isStart = false;
    }

    public IEnumerator CreateComprehensive2() {
        yield return new WaitForSeconds(.2f);
        
        // Five shots: straight from point 0, ±30 degrees from points 1 and 2, and the rear ±140
        // pair.
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        BulletMaster.Instantiate(Fire_point[1].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, -30, 0));
        BulletMaster.Instantiate(Fire_point[2].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, 30, 0));
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, -140, 0));
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, 140, 0));
        
        _isStart = false;
    }

    public IEnumerator CreateComprehensive3() {
        // Seven shots: level 2 plus a ±60 pair from points 1 and 2, so the forward fan spans 120
        // degrees.
        yield return new WaitForSeconds(.2f);
        
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        BulletMaster.Instantiate(Fire_point[1].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, -30, 0));
        BulletMaster.Instantiate(Fire_point[2].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, 30, 0));
        BulletMaster.Instantiate(Fire_point[1].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, -60, 0));
        BulletMaster.Instantiate(Fire_point[2].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
        * Quaternion.Euler(0, 60, 0));
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, -140, 0));
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, 140, 0));
        
        _isStart = false;
    }

    public IEnumerator CreateComprehensive4() {
        // Nine shots: level 3 plus a ±90 pair fired straight sideways, giving forward offsets of
        // 0, ±30, ±60 and ±90 degrees along with the rear ±140 pair.
        yield return new WaitForSeconds(.2f);
        
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        BulletMaster.Instantiate(Fire_point[1].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, -30, 0));
        BulletMaster.Instantiate(Fire_point[2].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, 30, 0));
        BulletMaster.Instantiate(Fire_point[1].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, -60, 0));
        BulletMaster.Instantiate(Fire_point[2].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
        * Quaternion.Euler(0, 60, 0));
        BulletMaster.Instantiate(Fire_point[1].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, -90, 0));
        BulletMaster.Instantiate(Fire_point[2].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, 90, 0));
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, -140, 0));
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, 140, 0));
        
        _isStart = false;
    }

    public IEnumerator CreateComprehensive5() {
        // Same nine shots as level 4, with the delay shortened from 0.2 s to 0.15 s, so up to
        // about 6.7 instead of 5 volleys per second.
        yield return new WaitForSeconds(.15f);
        
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0));
        BulletMaster.Instantiate(Fire_point[1].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, -30, 0));
        BulletMaster.Instantiate(Fire_point[2].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, 30, 0));

        BulletMaster.Instantiate(Fire_point[1].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, -60, 0));
        BulletMaster.Instantiate(Fire_point[2].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
        * Quaternion.Euler(0, 60, 0));

        BulletMaster.Instantiate(Fire_point[1].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, -90, 0));
        BulletMaster.Instantiate(Fire_point[2].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, 90, 0));

        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, -140, 0));
        BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, _thisTransform.rotation.eulerAngles.y, 0)
            * Quaternion.Euler(0, 140, 0));
        
        // Clearing the flag last means every bullet of the volley is spawned before PlaneFire may
        // start the next coroutine.
        _isStart = false;
    }
}
