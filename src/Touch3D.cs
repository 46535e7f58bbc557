using UnityEngine;
using System;

/// <summary>
/// 3Dオブジェクトのタッチイベントを登録するためのクラスです。
/// </summary>
public class Touch3D : IDisposable
{
	// -- プロパティ -- //
	
	/// <summary>
	/// タッチ時に実行するカメラを設定します。
	/// </summary>
	private Camera touchCamera
	{
		get;set;
	}
	
	/// <summary>
	/// タッチ対象とするレイヤーを設定します。
	/// </summary>
	private int touchLayer
	{
		get;set;
	}
	
	/// <summary>
	/// タッチしたスクリーン座標をWorld座標変換した値を取得します。
	/// </summary>
	public Vector3 touchPosition
	{
		get;private set;
	}
	
	/// <summary>
	/// タッチを開始した時のオブジェクトを取得します。
	/// </summary>
	public GameObject touchDownObject
	{
		get;private set;
	}
	
	/// <summary>
	/// 指が重なった時のオブジェクトを取得します。
	/// </summary>
	public GameObject touchEnterObject
	{
		get;private set;
	}
	
	/// <summary>
	/// タッチしている間のオブジェクトを取得します。
	/// </summary>
	public GameObject touchingObject
	{
		get;private set;
	}
	
	/// <summary>
	/// 指が離れた時のオブジェクトを取得します。
	/// </summary>
	public GameObject touchExitObject
	{
		get;private set;
	}

	
	/// <summary>
	/// タッチを終了した時のオブジェクトを取得します。
	/// </summary>
	public GameObject touchUpObject
	{
		get;private set;
	}
	
	/// <summary>
	/// タッチを開始したオブジェクトに触れ続けている間のオブジェクトを取得します。
	/// </summary>
	public GameObject touchingAsButtonObject
	{
		get;private set;
	}
	
	/// <summary>
	/// 同一オブジェクトを押して触れ終わった時のオブジェクトを取得します。
	/// </summary>
	public GameObject touchAsButtonObject
	{
		get;private set;
	}
	
	// -- イベント -- //
	
	//指が画面に触れたときに実行するイベント
	public event Action<Touch3DEventArgs> OnTouchDown = (e)=>{};
	
	//指がオブジェクトにかさなった時に実行するイベント
	public event Action<Touch3DEventArgs> OnTouchEnter = (e)=>{};
	
	//指が画面に触れている間実行するイベント
	public event Action<Touch3DEventArgs> Touching = (e)=>{};
	
	//指がオブジェクトから離れたら実行するイベント
	public event Action<Touch3DEventArgs> OnTouchExit = (e)=>{};
	
	//触れていた指が指が離れたときに実行するイベント
	public event Action<Touch3DEventArgs> OnTouchUp = (e)=>{};
	
	//同一オブジェクトを押して触れ終わった時に実行するイベント
	public event Action<Touch3DEventArgs> OnTouchAsButton = (e)=>{};
	
	// -- メソッド群 -- //
	
	/// <summary>
	/// 3Dオブジェクトのタッチイベントを登録するためのクラスのコンストラクタです。
	/// </summary>
	/// <param name="camera">レイを飛ばすカメラ</param>
	public Touch3D(Camera camera) : this(camera,"Default")
	{}
	
	/// <summary>
	/// 3Dオブジェクトのタッチイベントを登録するためのクラスのコンストラクタです。
	/// </summary>
	/// <param name="camera">レイを飛ばすカメラ</param>
	/// <param name="layerName">タッチ対象とするレイヤーの名前</param>
	public Touch3D(Camera camera,string layerName)
	{
		touchCamera = camera;
		// The raycast later shifts this layer index into a one-bit mask. An unknown layer name
		// yields -1, and shifting by -1 gives a mask with only the top bit set.
		touchLayer = LayerMask.NameToLayer(layerName);
		
		// These are subscriptions to static events, so they keep this instance alive and firing
		// until Dispose removes them.
		Touch2D.OnTouchDown +=TouchDownEvent;
		Touch2D.Touching +=TouchingEvent;
		Touch2D.OnTouchUp +=TouchUpEvent;
	}
	
	/// <summary>
	/// タッチ管理クラスを破棄する時に使用します。
	/// </summary>
	public void Dispose()
	{
		// Each handler has to be removed exactly as it was added. A missed removal leaves a
		// disposed instance still reacting to touches.
		Touch2D.OnTouchDown -=TouchDownEvent;
		Touch2D.Touching -=TouchingEvent;
		Touch2D.OnTouchUp -=TouchUpEvent;
	}
	
	/// <summary>
	/// 指定した座標での、タッチしたオブジェクトとタッチした位置をプロパティに設定します。
	/// </summary>
	/// <param name="touchScreenPosition">スクリーン座標</param>
	/// <returns>タッチオブジェクト</returns>
	private GameObject GetTouchObject(Vector2 touchScreenPosition)
	{
		GameObject touchObject = null;
		RaycastHit hit = new RaycastHit();
		Ray ray = touchCamera.ScreenPointToRay(touchScreenPosition);
		
		// Only the single named layer is tested. If nothing is hit, the object stays null and no
		// event is raised.
		if (Physics.Raycast(ray,out hit,999999f,1 << touchLayer))
			touchObject = hit.transform.gameObject;
		
		// On a miss, hit keeps its default value, so touchPosition becomes Vector3.zero rather
		// than keeping its previous value.
		touchPosition = hit.point;
		
		return touchObject;
	}
	
	/// <summary>
	/// タッチイベントを実行します。
	/// </summary>
	/// <param name="raisedEvent">実行するイベント</param>
	/// <param name="touchObject">タッチしたオブジェクト</param>
	private void RaiseEvent(Action<Touch3DEventArgs> raisedEvent,GameObject touchObject)
	{
		// Collider を持ったオブジェクトにタッチした時だけ	
		if (touchObject != null)
			raisedEvent(new Touch3DEventArgs(touchObject,touchPosition));
	}
	
	/// <summary>
	/// 指が画面に触れたときに処理をします。
	/// </summary>
	/// <param name="e">イベント引数</param>
	private void TouchDownEvent(Touch2DEventArgs e)
	{
		// Touches are ignored while the camera is disabled, so no down object is recorded. A later
		// up event can then still fire with a null down object.
		if (!touchCamera.enabled) return;
		
		touchDownObject = GetTouchObject(e.touchScreenPosition);
		RaiseEvent(OnTouchDown,touchDownObject);
	}
	
	/// <summary>
	/// 指が画面に触れている間処理をします。
	/// </summary>
	/// <param name="e">イベント引数</param>
	private void TouchingEvent(Touch2DEventArgs e)
	{
		if (!touchCamera.enabled) return;
		
		GameObject currentTouchObject = GetTouchObject(e.touchScreenPosition);
		
		// 触ったオブジェクトと現在のオブジェクトが同じか判定する。
		// 違う場合はオブジェクトが変更されているので、触っているオブジェクトの変更を処理する。
		// 指定したスクリーン座標で触ったオブジェクトと現在のオブジェクトが同じ場合
		if (currentTouchObject == touchingObject)
			touchEnterObject = null;
		else
		{
			touchEnterObject = currentTouchObject;
			RaiseEvent(OnTouchEnter,touchEnterObject);
		}
		
		// A move off every collider still raises Exit for the previous object, because RaiseEvent
		// only checks the exited object, which is non-null.
		if (currentTouchObject != touchingObject)
		{
			touchExitObject = touchingObject;
			RaiseEvent(OnTouchExit,touchExitObject);
		}
		
		touchingObject = currentTouchObject;
		RaiseEvent(Touching,touchingObject);
		
		// When both are null (pressed on empty space and still over nothing), the button object
		// becomes null as well.
		if (touchingObject == touchDownObject)
			touchingAsButtonObject = currentTouchObject;
		else
			touchingAsButtonObject = null;
	}
	
	/// <summary>
	/// 触れていた指が画面から離れたときに処理をします。
	/// </summary>
	/// <param name="e">イベント引数</param>
	private void TouchUpEvent(Touch2DEventArgs e)
	{		
		// The up handler has no camera check and does no raycast, so it reports the last object
		// seen by TouchingEvent, not the object under the release point.
		touchExitObject = touchingObject;
		RaiseEvent(OnTouchExit,touchExitObject);
		
		touchUpObject = touchingObject;
		RaiseEvent(OnTouchUp,touchUpObject);
		
		// Two nulls compare equal here, but RaiseEvent then drops the call. The button event
		// therefore fires only for a non-null object pressed and released on.
		if (touchDownObject == touchUpObject)
		{
			touchAsButtonObject = touchingObject;
			RaiseEvent(OnTouchAsButton,touchAsButtonObject);
		}
		
		// Clearing the state makes the next press start fresh. touchUpObject, touchExitObject and
		// touchAsButtonObject keep their last values.
		touchDownObject = null;
		touchEnterObject = null;
		touchingObject = null;
		touchingAsButtonObject = null;
	}
}
