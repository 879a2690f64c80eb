/*
 * Fades a pooled skid out once per second of running play, then hands it back to SkidManager.
 */
using UnityEngine;

public class TankSkid : MonoBehaviour {
	public Transform skid;
	//private
	private Material _skidMaterial;
	private float _alpha = 1;
	private bool _onEnable;
	void Start () {
		_skidMaterial = skid.renderer.material;	
		
		InvokeRepeating("DestroySkid" ,0, 1);
		_onEnable = true;
	}

	void OnEnable () {
		if (_onEnable) {
			InvokeRepeating("DestroySkid", 0, 1);
		}
				
	}
	void DestroySkid()
	{
        if (Master.gameState != GameState.Running) return;
        // From 1, about 34 ticks reach zero; alpha then resets so reuse starts opaque.
        _alpha -= 0.03f;
        if (_alpha <= 0)
        {
            _alpha = 1;
            SkidManager.DestroySkid(transform);
            CancelInvoke("DestroySkid");
        }
        _skidMaterial.SetColor("_Color", new Color(1, 1, 1, _alpha));
	}
}
