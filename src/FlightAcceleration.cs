/*
 * Turns device tilt from Input.acceleration into a two-axis steering vector measured against a
 * calibrated neutral pose. setNeutralVector stores that pose and the handedness flag.
 * getAccelerator2 projects each raw reading onto two axes perpendicular to the pose, and the two
 * offset methods clamp each axis and cut out a dead zone. OnUpdate combines them into
 * currentAcceleration each frame. All state is static, so every caller shares one calibration and
 * one result.
 */
using UnityEngine;

public class FlightAcceleration {

	public static float offsetAcceleratorZeroRange = 0.1f;// - 0.1~0.1 是无效区域
	public static float offsetAcceleratorHorizonZeroRange = 0.15f;// - 0.15~0.15 是无效区域

	/// <summary>
	/// Latest result of OnUpdate: x is the offset of the projected y axis, y that of the projected
	/// x axis, and z is always zero.
	/// </summary>
	public static Vector3 currentAcceleration = Vector3.zero;
	//上一次加速度
	public static Vector3 internalLastAcceleration = Vector3.zero;
	public static  Vector3 neutralVector3 = new Vector3 (0, -0.83f, 0.5f);

	/// <summary>
	/// 刚开始玩家握手机方向：true：主按钮在右侧，false:主按钮在左侧
	/// </summary>
	public static bool  isRightDirection = true;

	public static void OnUpdate()
	{
		currentAcceleration = getFighterAcceleration ();

		// Caps the length at 1; shorter vectors pass through unchanged.
		if (Vector3.SqrMagnitude (currentAcceleration) > 1) {
			currentAcceleration = currentAcceleration.normalized;
		}
		
		internalLastAcceleration = currentAcceleration;
	}

	
	public static Vector3 getFighterAcceleration ()
	{
		Vector3 accelerator = getAccelerator2 ();
		float horizenMove = getOffsetAccelerator2 (accelerator);// (-1 to 1)
		float verticalMove = getOffsetAcceleratorHorizon (accelerator);// (-1 to 1)	
		return new Vector3 (horizenMove, verticalMove, 0);
	}


	private static float staticAccToleranceXAxis01 = 0.06f;
	
	
	private static float staticAccToleranceYAxis01 = 0.06f;
	
	
	private static float staticAccToleranceXAxis02 = 0.06f;

	private static float staticAccToleranceYAxis02 = 0.06f;


	public static void setNeutralVector (Vector3 newNeutralVector3)
	{
		neutralVector3 = newNeutralVector3;
		// Handedness comes from the live reading, not from the argument: a negative z sets
		// isRightDirection to true.
		if (Input.acceleration.z < 0) {
			//主按钮在右侧
			isRightDirection = true;
		} else {
			isRightDirection = false;
		}
	}


	public static void setNeutralVector ()
	{
		neutralVector3 = Input.acceleration;
		if (neutralVector3.z < 0) {
			//主按钮在右侧
			isRightDirection = true;
		} else {
			isRightDirection = false;
		}
	}

	public static Vector3 getAccelerator2 ()
	{
		Vector3 rawAcceleration = Input.acceleration;
		Debug.Log(rawAcceleration);
		Vector3 correctedAcceleration = Vector3.zero;

		Vector3 z = new Vector3 (1, 0, 0);
		Vector3 x = neutralVector3;
		
		// ortho1 is perpendicular to both the pose and the device x axis, and z is rebuilt
		// perpendicular to ortho1 and the pose. For the default pose (0,-0.83,0.5) this gives
		// ortho1 ≈ (0,0.52,0.86) and z = (1,0,0). A pose parallel to the x axis makes both zero,
		// so every output is zero.
		Vector3 ortho1 = Vector3.Cross (x, z).normalized;
		z = Vector3.Cross (ortho1, x).normalized;

		correctedAcceleration.x = -Vector3.Dot (rawAcceleration, z);
		correctedAcceleration.y = -Vector3.Dot (rawAcceleration, ortho1);

		// The negations and swap net out to x = Dot(raw, ortho1) and y = Dot(raw, z). The part
		// along the pose is discarded, so holding the device at the pose gives (0,0).
		float x2 = correctedAcceleration.x;
		correctedAcceleration.x = -correctedAcceleration.y;
		correctedAcceleration.y = x2;


		//x should be positive when beyond mid
		correctedAcceleration.y = -correctedAcceleration.y;

		// A left-hand grip mirrors both axes.
		if (isRightDirection == false) {
			//如果不是在右边，需要取反
			correctedAcceleration.y = -correctedAcceleration.y;
			correctedAcceleration.x = -correctedAcceleration.x;
		} 
		return correctedAcceleration;
	}

	/// <summary>
	/// 获得加速度偏移
	/// </summary>
	/// <param name="accelerator">加速度</param>
	public static float getOffsetAccelerator2 (Vector3 accelerator)
	{
		float horizenMove = accelerator.y;// (-1 to 1)
		// Example: y=0.3 gives 0.2, y=-0.05 gives 0, and y=-0.8 clamps to -0.5 and gives -0.4, so
		// results lie in [-0.4, 0.4].
		horizenMove = Mathf.Clamp (horizenMove, -0.5f, 0.5f);

		
		if (horizenMove < 0) {
			if (Mathf.Abs (horizenMove) < offsetAcceleratorZeroRange) {
				horizenMove = 0;
			} else {
				horizenMove = horizenMove + offsetAcceleratorZeroRange;
			}
		} else {
			
			if (horizenMove < offsetAcceleratorZeroRange) {
				horizenMove = 0;
			} else {
				horizenMove = horizenMove - offsetAcceleratorZeroRange;
			}
		}

		return horizenMove;
	}


	/// <summary>
	/// 获得加速度偏移
	/// </summary>
	/// <param name="accelerator">加速度</param>
	public static float getOffsetAcceleratorHorizon (Vector3 accelerator)
	{
		float verticalMove = accelerator.x;// (-1 to 1)
		// Example: x=0.4 gives (0.4-0.15)*1.5 = 0.375 and x=0.1 gives 0, so results lie in
		// [-0.375, 0.375].
		verticalMove = Mathf.Clamp (verticalMove, -0.4f, 0.4f);

		
		if (verticalMove < 0) {
			if (Mathf.Abs (verticalMove) < offsetAcceleratorHorizonZeroRange) {
				verticalMove = 0;
			} else {
				verticalMove = verticalMove + offsetAcceleratorHorizonZeroRange;
			}
		} else {
			
			if (verticalMove < offsetAcceleratorHorizonZeroRange) {
				verticalMove = 0;
			} else {
				verticalMove = verticalMove - offsetAcceleratorHorizonZeroRange;
			}
		}

		verticalMove = verticalMove * 1.5f;
		return verticalMove;

	}


	/// <summary>
	/// 修正数值
	/// </summary>
	/// <param name="lastAcc">上一帧的方向</param>
	/// <param name="currentAcc">当前方向</param>
	private static Vector3 CorrectRawAcceleration (Vector3 lastAcc, Vector3 currentAcc)
	{
		//Compare the current axis values with the cached ones, and set them as "static" if they are barely different
		float diffXAxis = Mathf.Abs (currentAcc.x - lastAcc.x);
		float diffYAxis = Mathf.Abs (currentAcc.y - lastAcc.y);
		float toleranceXAxis = (diffXAxis > 0 && diffXAxis <= staticAccToleranceXAxis01) ? diffXAxis : staticAccToleranceXAxis01;
		float toleranceYAxis = (diffYAxis > 0 && diffYAxis <= staticAccToleranceYAxis01) ? diffYAxis : staticAccToleranceYAxis01;
		if (toleranceXAxis == diffXAxis) {
			currentAcc.x = lastAcc.x;
		}
		if (toleranceYAxis == diffYAxis) {
			currentAcc.y = lastAcc.y;
		}

		return currentAcc;
	}

}
