using UnityEngine;
using System.Collections;

/// <summary>
/// Ground enemy fire. While enabled and the game is running it fires a clone of bullet every
/// intervalTime seconds, from the enemy's point at the plane's height toward the plane.
/// </summary>
public class Attack : MonoBehaviour
{
	public GameObject bullet;			//子弹
	public float intervalTime = 3;		//发射间隔
	public int damage = 10;				//伤害
	private float _countTime;

	void Update()
	{
		if(Master.gameState != GameState.Running || PlaneMaster.Player == null)
		{
			return;
		}
		_countTime += Time.deltaTime;
		if(_countTime >= intervalTime)
		{
			_countTime = 0;
			Vector3 point = CountTarget(transform.position, true);
			GameObject _bullet = (GameObject)Instantiate(bullet, point, Quaternion.identity);
			// PlaneSkill clears enemy bullets by this tag.
			_bullet.tag = "EnemyBullet";
			StartCoroutine(Fly(_bullet.transform, PlaneMaster.Player.transform.position - point));
		}
	}

	/// <summary>
	/// Moves one bullet at the plane's height. A coroutine, so a bullet already fired keeps flying
	/// after its owner switches Attack off.
	/// </summary>
	IEnumerator Fly(Transform _bullet, Vector3 direction)
	{
		direction.y = 0;
		direction = direction.normalized;
		Rect r = new Rect(0, 0, Screen.width, Screen.height);
		while(_bullet != null)
		{
			if(Master.gameState == GameState.Running)
			{
				_bullet.position += direction * 20 * Time.deltaTime;
				if(PlaneMaster.Player != null && Vector3.Distance(_bullet.position, PlaneMaster.Player.transform.position) < 2)
				{
					PlaneMaster.ApplyDamage(damage);
					Destroy(_bullet.gameObject);
					yield break;
				}
				if(!r.Contains(Camera.main.WorldToScreenPoint(_bullet.position)))
				{
					Destroy(_bullet.gameObject);
					yield break;
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// The point at the plane's flying height, 30 below the Control rig as PlaneMaster.PlaneBirth
	/// places the plane, on the main camera's line of sight through position. Every caller passes
	/// true.
	/// </summary>
	public static Vector3 CountTarget(Vector3 position, bool planeHeight)
	{
		Vector3 eye = Camera.main.transform.position;
		float height = GameObject.Find("Control").transform.position.y - 30;
		return eye + (position - eye) * ((height - eye.y) / (position.y - eye.y));
	}
}
