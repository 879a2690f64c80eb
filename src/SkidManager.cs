/*
 * Keeps a pool of 70 boss track-mark objects that lives across scene loads; CreateBossSkid shows
 * the first inactive one at a given pose and DestroySkid hides it for reuse.
 */
using UnityEngine;
using System;


public class SkidManager : MonoBehaviour {
	public Transform bossSkidPrefab;											// boss tank skid

	//Transform array
	private static int _bossSkidLength = 70;
	private static Transform[] _bossSkid = new Transform[_bossSkidLength];
	//create index 
	private Transform _thisTransform;
	// Use this for initialization
	void Start () {
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		_thisTransform = transform;
				//skid boss
		for (int i = 0; i < _bossSkidLength; i++) {
			_bossSkid[i] = (Transform)Instantiate(bossSkidPrefab, _thisTransform.position, _thisTransform.rotation);
			_bossSkid[i].parent = _thisTransform;
			_bossSkid[i].gameObject.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Scans from slot 0 on every call; when all 70 are active the mark is skipped.
	/// </summary>
	public static void CreateBossSkid (Vector3 pos ,Quaternion rotate) {
		for (int i = 0; i < _bossSkidLength; i++) {
			if(!_bossSkid[i].gameObject.active) {
				_bossSkid[i].position = pos;
				_bossSkid[i].rotation = rotate;
				_bossSkid[i].gameObject.SetActiveRecursively(true);
				break;
			}
		}
	}

	public static void DestroySkid (Transform skid) {
		skid.gameObject.SetActiveRecursively(false);
	}
}
