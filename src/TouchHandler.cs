/*
 * Turns the left mouse button state, polled in LateUpdate, into start, move and end callbacks that
 * subclasses implement. A press that stays within touchLongSensitivity pixels of its start for
 * touchLongTriggTime seconds becomes a long touch once per press, which switches touchType and
 * calls OnTouchLong. Helper methods cast a ray from cam through a screen point to find the touched
 * objects.
 */
using UnityEngine;

public abstract class TouchHandler : MonoBehaviour
{
	#region Public fields

	public enum ScreenTouchType
	{
		TouchNormal,
		TouchLong
	}


	public ScreenTouchType TouchType
	{
		get { return touchType; }
		set { touchType = value; }
	}


	public Camera Cam
	{
		get { return cam; }
		set { cam = value; }
	}


	public bool IsTouchMovedConstantlyCalled
	{
		get { return isTouchMovedConstantlyCalled; }
		set { isTouchMovedConstantlyCalled = value; }
	}
	#endregion

	#region Protected fields

	[SerializeField] protected Camera cam;
	[SerializeField] protected float touchLongTriggTime;

	/// <summary>
	/// Called on the first frame the button is seen down.
	/// </summary>
	protected abstract void OnTouchStart(Vector3 tapPositon, ScreenTouchType touchType);
	/// <summary>
	/// duration is seconds since the press; deltaMove is the pointer change since the previous held
	/// frame.
	/// </summary>
	protected abstract void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType);
	/// <summary>
	/// Called on the first frame the button is up after a tracked press.
	/// </summary>
	protected abstract void OnTouchEnd(Vector3 tapPosition, float duration, ScreenTouchType touchType);

	#endregion

	#region Private fields

	Vector3 initialMousePos = Vector3.zero;
	Vector3 currMousePos = Vector3.zero;
	Vector3 prevMousePos = Vector3.zero;
	Vector3 deltaMove = Vector3.zero;

	bool touchStarted;
	bool touchIsMoving;
	bool touchEnded;

	float touchStartTime;
	float duration;

	/// <summary>
	/// When true, OnTouchMoved fires on every held frame, even with zero movement.
	/// </summary>
	public bool isTouchMovedConstantlyCalled;

	ScreenTouchType touchType;

	[SerializeField]
	protected float touchLongSensitivity = 20.0f;

	/// <summary>
	/// Keeps OnTouchLong to at most one call per press; touch end clears it.
	/// </summary>
	bool touchLongIsDone = false;
	#endregion


	#region Protected methods

	protected virtual void OnTouchLong()
	{
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Converts the screen points to world point.
	/// </summary>
	/// <returns>The screen to world.</returns>
	/// <param name="tapPosition">Tap position.</param>
	public Vector3 ConvertScreenToWorld(Vector3 tapPosition)
	{
		return cam.ScreenToWorldPoint(tapPosition);
	}


	/// <summary>
	/// Gets the touched game object.
	/// </summary>
	/// <returns>The touched game object.</returns>
	/// <param name="tapPosition">Tap position.</param>
	public GameObject GetTouchedGameObj(Vector3 tapPosition)
	{
		if (cam != null)
		{
			RaycastHit hitInfo;

			Ray ray = cam.ScreenPointToRay(tapPosition);
			// The ray length is the camera's far clip distance, so hits beyond it are ignored.
			if (Physics.Raycast(ray, out hitInfo, cam.far))
			{
				return hitInfo.transform.gameObject;
			}
			else
			{
				return null;	
			}
		}
		return null;
	}


	/// <summary>
	/// Gets the touched game objs. This method returns all game objects touched by a ray. 
	/// </summary>
	/// <returns>The touched game objs.</returns>
	/// <param name="tapPosition">Tap position.</param>
	public GameObject[] GetTouchedGameObjs(Vector3 tapPosition)
	{
		if (cam != null)
		{
			Ray ray = cam.ScreenPointToRay(tapPosition);
			// RaycastAll gives hits in no guaranteed order; when nothing is hit, null is returned
			// rather than an empty array.
			RaycastHit[] hitInfos = Physics.RaycastAll(ray.origin, ray.direction, cam.far);

			if (hitInfos.Length > 0)
			{
				GameObject[] touchedObjs = new GameObject[hitInfos.Length];
				for (int i = 0; i < hitInfos.Length; ++i)
				{
					touchedObjs[i] = hitInfos[i].transform.gameObject;
				}
				return touchedObjs;
			}
			else
			{
				return null;
			}
		}
		return null;
	}

	#endregion

	#region Monobehaviour methods

	void LateUpdate()
	{
		currMousePos = Input.mousePosition;
		// Computed before any branch; on held frames deltaMove is the change since the last held
		// frame, because prevMousePos is updated after this.
		duration = Time.time - touchStartTime;
		deltaMove = currMousePos - prevMousePos;

		if (Input.GetMouseButton(0) && !touchStarted)
		{
			currMousePos = Input.mousePosition;
			touchStarted = true;
			prevMousePos = currMousePos;
			initialMousePos = currMousePos;
			touchStartTime = Time.time;
			OnTouchStart(currMousePos, this.touchType);
		}
		else if (Input.GetMouseButton(0) && touchStarted)
		{
			touchIsMoving = true;
			// The long-touch check runs before OnTouchMoved, so the move callback on the
			// triggering frame already sees TouchLong.
			SetTouchTypeAndTriggerEvent();
			prevMousePos = currMousePos;
			if (isTouchMovedConstantlyCalled)
			{
				OnTouchMoved(currMousePos, deltaMove, duration, touchType);
			}
			else if (deltaMove != Vector3.zero)
			{
				OnTouchMoved(currMousePos, deltaMove, duration, touchType);
			}
		}
		else if (!Input.GetMouseButton(0) && (touchStarted || touchIsMoving))
		{
			OnTouchEnd(currMousePos, duration, touchType);
			ResetAllVarOnTouchEnd();
		}
	}

	void SetTouchTypeAndTriggerEvent()
	{
		float distance = Vector3.Distance(this.initialMousePos, this.currMousePos);

		// E.g. with sensitivity 20 and trigger time 1, a press that drifts 15 pixels and is held
		// 1.2 seconds becomes long; one sitting 25 pixels from its start stays normal however long
		// it is held.
		if (!this.touchLongIsDone && (distance <= this.touchLongSensitivity) 
			&& (this.duration >= this.touchLongTriggTime))
		{
			this.touchType = ScreenTouchType.TouchLong;
			OnTouchLong();
			this.touchLongIsDone = true;
		}
	}

	void ResetAllVarOnTouchEnd()
	{
		this.touchStarted = false;
		this.touchIsMoving = false;
		this.touchLongIsDone = false;
		this.touchType = ScreenTouchType.TouchNormal;
		this.prevMousePos = Vector3.zero;
		this.initialMousePos = Vector3.zero;
	}

	#endregion
}
