/*
 * An enemy train that rolls in fast, then slows and opens fire once it reaches the upper half of
 * the screen. When both of its collision parts are tagged Dead, it awards score and prizes once
 * and speeds away. It steps through the states Move, Shoot1, Dead and Static, and each state's
 * one-time setup is guarded by _execute[0], which is cleared when the state changes. Passing z =
 * 706 parks it in Static, which disables both attacks, and only the first two cubeCollision
 * entries are used, so at least two are needed.
 */
using UnityEngine;

public class MinTrain : MonoBehaviour {
    public Transform[] cubeCollision, awardPrefab;
    private Attack[] _attackScript;
    private Transform _thisTransform;
    public int scores=30;
    private float currentSpeed=20;
    private float maxSpeed = 20; 
    /// <summary>
    /// Move has no case in Update's state switch; in that state the train only moves.
    /// </summary>
    enum Train{Static,Move,Shoot1,Dead}
    Train train=Train.Move;

	// Use this for initialization
    private bool[] _execute = new bool[1];
	void Start () {
        _thisTransform = transform;
        UIManager.AddEnemyCount();
        this._attackScript = new Attack[cubeCollision.Length];
        for (int i = 0; i < cubeCollision.Length; i++)
        {
            _attackScript[i]=cubeCollision[i].GetComponent<Attack>();
        }
        // Checks once a second; when the train's screen y reaches half the screen height it
        // switches to Shoot1 with a target speed of 3.
        InvokeRepeating("CheckPos", 0, 1);
	}
    private void CheckPos()
    {
        if (Camera.main.WorldToScreenPoint(_thisTransform.position).y >= Screen.height * 0.5f)
        {
            CancelInvoke("CheckPos");
            this.maxSpeed = 3;
            this.train = Train.Shoot1;
        }
    }
	// Update is called once per frame
	void Update () 
    {
        switch (Master.gameState)
        {
            case GameState.Ready:
                break;
            case GameState.Running:
                if (this.train != Train.Static)
                {
                    // Speed eases toward maxSpeed by a fraction of 0.5 times deltaTime of the gap
                    // each frame. At 60 fps, going from 20 toward 3, the first frame drops it by
                    // about 0.14.
                    this.currentSpeed = Mathf.Lerp(this.currentSpeed, this.maxSpeed, Time.deltaTime * 0.5f);
                    this._thisTransform.Translate(Vector3.forward * this.currentSpeed * Time.deltaTime, Space.World);   
                    if (this._thisTransform.position.z > 706)
                    {
                        this.train = Train.Static;
                        this._execute[0] = false;
                    }
                }
                switch (this.train)
                {
                    case Train.Static:
                        if (!this._execute[0])
                        {
                            this._execute[0] = true;
                            this._attackScript[0].enabled = false;
                            this._attackScript[1].enabled = false;
                            this.cubeCollision[0].tag = "Dead";
                            this.cubeCollision[1].tag = "Dead";
                        }
                        break;
                    case Train.Shoot1:
                        if (!this._execute[0])
                        {
                            this._execute[0] = true;
                            this._attackScript[0].enabled = true;
                            this._attackScript[1].enabled = true;
                            this.cubeCollision[0].tag = "Enemy";
                            this.cubeCollision[1].tag = "Enemy";
                        }
                        // The train leaves Shoot1 only when both parts carry the Dead tag.
                        if (this.cubeCollision[0].tag == "Dead" && this.cubeCollision[1].tag == "Dead")
                        {
                            this._attackScript[0].enabled = false;
                            this._attackScript[1].enabled = false;
                            this._execute[0] = false;
                            this.train = Train.Dead;
                        }
                        break;
                    case Train.Dead:
                        if (!this._execute[0])
                        {
                            this._execute[0] = true;
                            PlaneMaster.AddScores(this.scores);//添加分数
                            UIManager.AddDestroyCount();
                            Vector3 points = Attack.CountTarget(_thisTransform.position, true);
                            for (int i = 0; i < this.awardPrefab.Length; i++)
                            {
                                
                                // Prizes scatter within 2 units of the point on x and on z.
                                Instantiate(awardPrefab[i], points + new Vector3(Random.Range(-2f, 2f), 0, Random.Range(-2f, 2f)), awardPrefab[i].rotation);
                            }
                        }
                        // This is set on every Dead frame, so the train keeps speeding up toward
                        // 50 until it passes z = 706.
                        this.maxSpeed = 50;
                        break;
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
}
