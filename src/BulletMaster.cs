/*
 * Keeps four fixed pools of bullet objects, one per fire type, built in Start and kept across
 * scene loads. The static Instantiate picks the pool matching PlaneMaster.powerType, activates the
 * next inactive bullet at the given position and rotation, and sets its texture from
 * PlaneMaster.PowerLevel. DestroyBullet returns a bullet to the pool by deactivating it, and reset
 * only pushes every pooled bullet far back along z. All pool state is static, so Start must have
 * run before the static methods are called, and a later Start frees and rebuilds the pools.
 */
using UnityEngine;
public class BulletMaster : MonoBehaviour {
	/// <summary>
	/// Prefab cloned into the line pool; Instantiate retextures each clone through a child named
	/// "bullet" with a renderer, so every bullet prefab needs one.
	/// </summary>
	public GameObject lineBullet;
	/// <summary>
	/// Textures by power tier: index 0 for levels 1 and 2, index 1 for 3 and 4, index 2 for 5; the
	/// other three texture arrays follow the same layout.
	/// </summary>
	public Texture[] lineTex = new Texture[3];
	public GameObject sectorBullet;
	public Texture[] sectorTex = new Texture[3];
	public GameObject firstBullet;
	public Texture[] firstTex = new Texture[3];
	public GameObject ComprehensiveBullet;
	public Texture[] ComprehensiveTex = new Texture[3];

    #region static
    #region  ===================== static variable =====================
	//bullet arrary
    private static GameObject[] _lineBullets = new GameObject[100];
    private static Texture[] _lineTex = new Texture[3];

    private static GameObject[] _sectorBullets = new GameObject[100];
	private static Texture[] _sectorTex = new Texture[3];
	
    private static GameObject[] _firstBullets = new GameObject[100];
    private static Texture[] _firstTex = new Texture[3];
	
    /// <summary>
    /// This pool holds 150 bullets and the other three hold 100 each; these lengths bound every
    /// scan and index wrap below.
    /// </summary>
    private static GameObject[] ComprehensiveBullets = new GameObject[150];
    private static Texture[] _ComprehensiveTex = new Texture[3];
	
	//current valiable
    private static int _lineBulletIndex = 0;
    /// <summary>
    /// Each index marks where the next scan of its pool starts; it moves past every slot checked
    /// and goes back to 0 at the pool's end.
    /// </summary>
    private static int _sectorBulletIndex = 0;
    private static int _firstBulletIndex = 0;
    private static int _comprehensiveBulletIndex = 0;
    #endregion
    private Transform _thisTransform;
	#region Unity API
	// Use this for initialization
	void Start () {
        // Pooled bullets are parented under this object, so keeping it across scene loads keeps
        // the static pools' objects alive too.
        DontDestroyOnLoad(gameObject);

		
		_thisTransform = transform;
		
        // Indices restart at 0 because the pools are rebuilt below.
        _lineBulletIndex = 0;
        _sectorBulletIndex = 0;
        _firstBulletIndex = 0;
        _comprehensiveBulletIndex = 0;
        // Static fields let the static Instantiate reach the inspector textures; they hold
        // references to the same arrays, not copies.
        _lineTex = lineTex;
        _firstTex = firstTex;
        _sectorTex = sectorTex;
        _ComprehensiveTex = ComprehensiveTex;
        // A pool made by an earlier load of this scene is freed before the new one replaces it.
        foreach (GameObject[] pool in new GameObject[][] { _lineBullets, _sectorBullets, _firstBullets, ComprehensiveBullets })
        {
            foreach (GameObject bullet in pool)
            {
                if (bullet != null) Destroy(bullet);
            }
        }
        // Each clone is parked at z -100, parented here and deactivated, so being inactive is what
        // marks a slot as free.
        for (int i = 0; i < _lineBullets.Length; i++)
        {
            _lineBullets[i] = (GameObject)Instantiate(lineBullet, new Vector3(0, 0, -100), Quaternion.identity);
			_lineBullets[i].transform.parent = _thisTransform;
            _lineBullets[i].SetActiveRecursively(false);
        }

        for (int i = 0; i < _sectorBullets.Length; i++)
        {
            _sectorBullets[i] = (GameObject)Instantiate(sectorBullet, new Vector3(0, 0, -100), Quaternion.identity);
			_sectorBullets[i].transform.parent = _thisTransform;
            _sectorBullets[i].SetActiveRecursively(false);
        }

        for (int i = 0; i < _firstBullets.Length; i++)
        {
            _firstBullets[i] = (GameObject)Instantiate(firstBullet, new Vector3(0, 0, -100), Quaternion.identity);
			_firstBullets[i].transform.parent = _thisTransform;
            _firstBullets[i].SetActiveRecursively(false);
        }

        for (int i = 0; i < ComprehensiveBullets.Length; i++)
        {
            ComprehensiveBullets[i] = (GameObject)Instantiate(ComprehensiveBullet, new Vector3(0, 0, -100), Quaternion.identity);
			ComprehensiveBullets[i].transform.parent = _thisTransform;
            ComprehensiveBullets[i].SetActiveRecursively(false);
        }	
	}
	#endregion

    #region ===================== Public  Methods =====================
    /// <summary>
    /// Only moves bullets to z -1000; active bullets stay active, so their slots stay taken until
    /// DestroyBullet runs.
    /// </summary>
    public static void reset()
    {
        for (int i = 0; i < _lineBullets.Length; i++)
        {
            _lineBullets[i].transform.position = new Vector3(0, 0, -1000);
        }

        for (int i = 0; i < _sectorBullets.Length; i++)
        {
            _sectorBullets[i].transform.position = new Vector3(0, 0, -1000);
        }

        for (int i = 0; i < _firstBullets.Length; i++)
        {
            _firstBullets[i].transform.position = new Vector3(0, 0, -1000);
        }

        for (int i = 0; i < ComprehensiveBullets.Length; i++)
        {
            ComprehensiveBullets[i].transform.position = new Vector3(0, 0, -1000);
        }
    }

    //---------------------- save bullets in scene  -----------------------
    public static void Instantiate(Vector3 v3, Quaternion q)
    {
        // Only the branch matching the current powerType runs; with any other type no bullet is
        // placed.
        if (PlaneMaster.powerType == PowerType.FIRETYPE_LINE)
        {
            // The scan runs from the saved index to the end of the pool and does not wrap back to
            // earlier slots within one call.
            while (true)
            {
                // Reaching the end with no free slot drops this shot and makes the next scan start
                // at 0; with index 98 and slots 98 and 99 both active, the loop hits 100, resets
                // to 0 and returns with nothing placed.
                if (_lineBulletIndex >= _lineBullets.Length)
                {
                    _lineBulletIndex = 0;
                    return;
                }

                if (_lineBullets[_lineBulletIndex].active == false)
                {
                    _lineBullets[_lineBulletIndex].transform.position = v3;
                    _lineBullets[_lineBulletIndex].transform.rotation = q;
                    _lineBullets[_lineBulletIndex].SetActiveRecursively(true);
                    // A level outside 1 to 5 leaves whatever texture the clone had from its last
                    // use.
                    switch (PlaneMaster.PowerLevel)
                    {
                        case 1:
                        case 2:
						_lineBullets[_lineBulletIndex].transform.FindChild("bullet").renderer.material.mainTexture = _lineTex[0];
                            break;
                        case 3:
                        case 4:
						_lineBullets[_lineBulletIndex].transform.FindChild("bullet").renderer.material.mainTexture = _lineTex[1];
                            break;
                        case 5:
						_lineBullets[_lineBulletIndex].transform.FindChild("bullet").renderer.material.mainTexture = _lineTex[2];
                            break;
                        default:

                            break;
                    }
                    // Steps past the slot just used so the next call starts at the following one.
                    _lineBulletIndex++;
                    break;
                }
                _lineBulletIndex++;
            }

            // A bullet placed in the last slot leaves the index equal to the length, and this
            // wraps it: slot 99 of 100 gives 100, then 0.
            if (_lineBulletIndex >= _lineBullets.Length)
            {
                _lineBulletIndex = 0;
            }

        }

        // The three branches from here repeat the line branch's scan, texturing and wrap, each on
        // its own pool, index and textures.
        if (PlaneMaster.powerType == PowerType.FIRETYPE_SECTOR)
        {
            while (true)
            {
                if (_sectorBulletIndex >= _sectorBullets.Length)
                {
                    _sectorBulletIndex = 0;
                    return;
                }

                if (_sectorBullets[_sectorBulletIndex].active == false)
                {
                    _sectorBullets[_sectorBulletIndex].transform.position = v3;
                    _sectorBullets[_sectorBulletIndex].transform.rotation = q;
					_sectorBullets[_sectorBulletIndex].SetActiveRecursively(true);
                    switch (PlaneMaster.PowerLevel)
                    {
                        case 1:
                        case 2:
                            _sectorBullets[_sectorBulletIndex].transform.FindChild("bullet").renderer.material.mainTexture = _sectorTex[0];
                            break;
                        case 3:
                        case 4:
                            _sectorBullets[_sectorBulletIndex].transform.FindChild("bullet").renderer.material.mainTexture = _sectorTex[1];
                            break;
                        case 5:
                            _sectorBullets[_sectorBulletIndex].transform.FindChild("bullet").renderer.material.mainTexture = _sectorTex[2];
                            break;
                        default:

                            break;
                    }
                    _sectorBulletIndex++;
                    break;
                }
                _sectorBulletIndex++;
            }

            if (_sectorBulletIndex >= _sectorBullets.Length)
            {
                _sectorBulletIndex = 0;
            }

        }

        if (PlaneMaster.powerType == PowerType.FIRST)
        {
            while (true)
            {
                if (_firstBulletIndex >= _firstBullets.Length)
                {
                    _firstBulletIndex = 0;
                    return;
                }

                if (_firstBullets[_firstBulletIndex].active == false)
                {
                    _firstBullets[_firstBulletIndex].transform.position = v3;
                    _firstBullets[_firstBulletIndex].transform.rotation = q;
					_firstBullets[_firstBulletIndex].SetActiveRecursively(true);
                    switch (PlaneMaster.PowerLevel)
                    {
                        case 1:
                        case 2:
                            _firstBullets[_firstBulletIndex].transform.FindChild("bullet").renderer.material.mainTexture = _firstTex[0];
                            break;
                        case 3:
                        case 4:
                            _firstBullets[_firstBulletIndex].transform.FindChild("bullet").renderer.material.mainTexture = _firstTex[1];
                            break;
                        case 5:
                            _firstBullets[_firstBulletIndex].transform.FindChild("bullet").renderer.material.mainTexture = _firstTex[2];
                            break;
                        default:

                            break;
                    }
                    _firstBulletIndex++;
                    break;
                }
                _firstBulletIndex++;
            }

            if (_firstBulletIndex >= _firstBullets.Length)
            {
                _firstBulletIndex = 0;
            }

        }

        if (PlaneMaster.powerType == PowerType.COMPREHENSIVE)
        {
            while (true)
            {
                if (_comprehensiveBulletIndex >= ComprehensiveBullets.Length)
                {
                    _comprehensiveBulletIndex = 0;
                    return;
                }

                if (ComprehensiveBullets[_comprehensiveBulletIndex].active == false)
                {
                    ComprehensiveBullets[_comprehensiveBulletIndex].transform.position = v3;
                    ComprehensiveBullets[_comprehensiveBulletIndex].transform.rotation = q;
					ComprehensiveBullets[_comprehensiveBulletIndex].SetActiveRecursively(true);
                    switch (PlaneMaster.PowerLevel)
                    {
                        case 1:
                        case 2:
                            ComprehensiveBullets[_comprehensiveBulletIndex].transform.FindChild("bullet").renderer.material.mainTexture = _ComprehensiveTex[0];
                            break;
                        case 3:
                        case 4:
                            ComprehensiveBullets[_comprehensiveBulletIndex].transform.FindChild("bullet").renderer.material.mainTexture = _ComprehensiveTex[1];
                            break;
                        case 5:
                            ComprehensiveBullets[_comprehensiveBulletIndex].transform.FindChild("bullet").renderer.material.mainTexture = _ComprehensiveTex[2];
                            break;
                        default:

                            break;
                    }
                    _comprehensiveBulletIndex++;
                    break;
                }
                _comprehensiveBulletIndex++;
            }

            if (_comprehensiveBulletIndex >= ComprehensiveBullets.Length)
            {
                _comprehensiveBulletIndex = 0;
            }

        }
    }
    //  消除bullet
    public static void DestroyBullet(GameObject gameobject)
    {
        // Returns the bullet to the same parked, inactive state Start gives new clones; the index
        // is left alone, so this slot is reused only when a later scan reaches it.
        gameobject.transform.position = new Vector3(0, 0, -100);
        gameobject.SetActiveRecursively(false);
    }
    #endregion    
    #endregion

}
