/*
 * Spawns obstacles from a pool. Start creates two hidden copies of each prefab. While moving,
 * Update releases one random pooled stone per interval until the level's count runs out. Each
 * stone is tweened down with iTween: a scale tween timed to the 1500-unit point calls AddScore,
 * and finishing the move returns the stone to the pool. Pause, resume and stop act on stones in
 * flight, and ClearStone pulls them all back.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveStone : MonoBehaviour
{
	public GameObject[] perfabStones;
	private List<Stone> _moveStone;//正在移动的石头队列
	private List<Stone> _stones;//等待显示的石头队列 开始已经生成 ,只是隐藏了
	
	private GameManager _gameManger;

	[HideInInspector]
	public double ti;
	/// <summary>
	/// Seconds since the last spawn; StartMove seeds it so the first spawn can be delayed.
	/// </summary>
	private double countTime;
	private float speed;
	private double intervalTime;//间隔时间 s/speed;
	
	private float _length = 2300;//在组件里面设定石头行走的距离s
	
	private int count = 10;//一个关卡一共产生石头的数量m
	private bool isMove;//是否移动石头;


		
	void Awake(){

		_moveStone = new List<Stone>();
		_stones = new List<Stone>();
	}
	
	void Start ()
	{
		
		
		foreach(GameObject go in perfabStones){
			GameObject goOne = Instantiate(go,Vector3.zero,Quaternion.identity) as GameObject;
			goOne.transform.parent = transform;
			goOne.transform.localPosition = Vector3.zero;
			Stone st = goOne.GetComponent<Stone>();
			_stones.Add(st);
			goOne.name = go.name;
				goOne.SetActive(false);


			GameObject goTwo = Instantiate(go,Vector3.zero,Quaternion.identity) as GameObject;
			goTwo.transform.parent = transform;
			goTwo.transform.localPosition = Vector3.zero;
			Stone stTwo = goTwo.GetComponent<Stone>();
			_stones.Add(stTwo);
			goTwo.name = go.name;
			goTwo.SetActive(false);
		}
		
		_gameManger = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();

	}
	
	// Update is called once per frame
	void Update () {
		if(isMove&& count>0){
			countTime += Time.deltaTime;
			if(countTime >= intervalTime){
				count --; 
				countTime = 0 ;
				MakeOneStone();
			}	
		}	
	}
	
	public void StartMove(float sp,float interval,int  c,float delay,bool clear){
		if(clear){
			ClearStone();
		}
		speed =  sp;
		count = c;

		isMove = true;
		// The interval is a distance turned into seconds: 600 at speed 300 spawns every 2 s.
		// Seeding countTime with intervalTime - delay makes the first stone appear on the next
		// Update when delay is 0, and 0.5 s later when delay is 0.5.
		intervalTime = interval/sp;
		countTime = intervalTime - delay;

	}

	/// <summary>
	/// Returns every stone in flight to the pool, reset to the origin and hidden.
	/// </summary>
	public void ClearStone(){
		//清空 : 3
		foreach(Stone st in _moveStone){
			_stones.Add(st);
			st.transform.localPosition = Vector3.zero;
			st.gameObject.SetActive(false);
		}
		_moveStone.Clear();
	}
	
	public void StopMove(){

		foreach(Stone st in _moveStone){
			// Spawning stops and the stones' tweens halt, but the stones stay in _moveStone until
			// ClearStone.
			iTween.Stop(st.gameObject);
		}
		Debug.Log("StopMove");

		isMove = false;
	}
	public void PauseMove(){

		isMove = false;
		foreach(Stone st in _moveStone){
			iTween.Pause(st.gameObject);
		}
	}
	public void ResumeMove(){
		isMove = true;
		foreach(Stone st in _moveStone){
			iTween.Resume(st.gameObject);
		}
	}
	
	public void MakeOneStone(){

		// With int arguments, Random.Range excludes the upper bound, so any pooled stone can be
		// picked. An empty pool would throw on indexing.
		int ran = Random.Range(0,_stones.Count);
		Stone st = _stones[ran];
		st.gameObject.SetActive(true);
		st.ShowSprites();
		//从_stones队列中移动到_moveStone队列中

		_stones.Remove(st);
		st.transform.localPosition = Vector3.zero;
		// A stone with this name is turned 180 degrees about the y axis half the time.
		if(st.name == "StoenBigOne"){
			int r = Random.Range(0,100);
			if(r<50){
				st.transform.Rotate(Vector3.up*180);
			}}
		_moveStone.Add(st);
		// The stone is passed as the completion parameter so StoneMoveOver knows which one to
		// return to the pool.
		iTween.MoveTo(st.gameObject,iTween.Hash("y",-_length,"speed",speed,"easetype","linear","oncomplete","StoneMoveOver","oncompletetarget",gameObject,"oncompleteparams",st,"islocal",true));

		// Example: at speed 500 the score callback fires after 3 s, when the stone has covered
		// 1500 of its 2300 units.
		float time = ((1500) / speed);
		iTween.ScaleTo(st.gameObject,iTween.Hash("scale",Vector3.one,"time",time,
		                                         "oncomplete","AddScore",
		                                         "oncompletetarget",gameObject
		                 ));
	}
	//加分
	public void AddScore(){
		_gameManger._game.AddScore();
	}
	//石头移动完成
	public void StoneMoveOver(Stone g){

		_moveStone.Remove(g);//隐藏 moveStone  进入stone队列
		_stones.Add(g);
		g.gameObject.SetActive(false);
	}
}
