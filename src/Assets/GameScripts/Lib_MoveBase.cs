/*
 * Static 2D movement helpers shared by subclasses: distances, angles, tolerance checks and a
 * one-step move toward a target. Every helper except isTargetOk works in the x/y plane and ignores
 * z. gotoTarget produces one step of fixed length, and okTarget is the matching arrival test,
 * using a window of twice that step.
 */
using UnityEngine;

// 移動の継承用

public class Lib_MoveBase : MonoBehaviour 
{
	public bool is_NextMove;
    public const float WORD_SPEED = 51f; // sprite文字送りのスピード



    public static float DEF_Z = -1.5f;
    public static float DEF_BIG = 1.0f;


    // 対象角度を回転
    public static Transform setAngleZ(Transform transform, float z) 
    {
        // Assigning eulerAngles rebuilds the whole rotation while keeping the current x and y
        // angles. The same transform is returned so calls can be chained.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, z);
        return transform;
    }
    // 対象との距離を割り出す
    public static float getDestans(Vector3 my, Vector3 target)
    {
        // z is dropped, so the result is the distance in the x/y plane only.
        Vector2 myPoi = new Vector2(my.x, my.y);
        Vector2 targetPoi = new Vector2(target.x, target.y);
        return Vector2.Distance(myPoi, targetPoi);
    }
    public static float getDestans(Vector2 my2d, Vector2 target2d) // 対象との距離を割り出す
    {
        return Vector2.Distance(my2d, target2d);
    }

    public static float getDestans(Vector3 my2d, Vector2 target2d) // 対象との距離を割り出す
    {
        // The Vector3 argument converts implicitly to Vector2, dropping z, so this gives the same
        // result as the first overload.
        return Vector2.Distance(my2d, target2d);
    }

    // この値の誤差だったら  これを許容する誤差だったら で判定
    public static bool isTargetOk(Vector3 my, Vector3 target, float size)
    {
        // All three axes are compared with strict inequalities, so a point exactly size away
        // counts as outside, and size 0 never returns true.
        if(my.x > target.x - size && my.x < target.x + size
            && my.y > target.y - size && my.y < target.y + size
            && my.z > target.z - size && my.z < target.z + size)
        { // 移動終了
            return true;
           
        }
        return false;
    }
    public static float getTargetAngle(Vector3 my, Vector3 target)
    {
        // Atan2 takes dy first. For example, a target straight above returns 90, and a target
        // straight to the left returns 180.
        float targetRadian = Mathf.Atan2(target.y - my.y, target.x - my.x);
        float targetAngle = targetRadian * 180 / Mathf.PI;
        return targetAngle;
    }
    // Topictures → 画像の位置    // 移動距離
    public static Vector3 gotoTarget(Vector3 my, Vector3 target, float speed)
    {

        float targetRadian = Mathf.Atan2(target.y - my.y, target.x - my.x); // じーろ
        float targetAngle = targetRadian * 180 / Mathf.PI;

        // The angle goes to degrees and back to radians, so each step has length speed along the
        // target direction. From (0,0) toward (3,4) at speed 5 the result is (3,4). When my equals
        // target, Atan2(0,0) is 0 and the step goes along +x.
        float mx = Mathf.Cos(targetAngle * Mathf.PI / 180.0f) * timerMove(speed);
        float my2 = Mathf.Sin(targetAngle * Mathf.PI / 180.0f) * timerMove(speed);

        Vector3 nextPosition = new Vector3(my.x + mx, my.y + my2, my.z);

        return nextPosition;

    }

    // Topictures → 画像の位置    // 移動距離
    public bool okTarget(Vector3 my, Vector3 target,float speed)
    {

        // Both x and y must lie strictly within plus or minus 2 * speed of the target; z is not
        // checked. At speed 5, a point 9 units off on each axis passes and one 10 units off fails.
        float x = my.x;
		float tx = target.x;
		if (x > tx - (speed*2.0f))
		{
		}
		else { return false; }
		if (x < tx + (speed * 2.0f))
		{
		}
		else { return false; }

        x = my.y;
		tx = target.y;
		if (x > tx - (speed * 2.0f))
		{
		}
		else { return false; }
		if (x < tx + (speed * 2.0f))
		{
		}
		else { return false; }
			return true;
    }

    // ---------------------------------------------------------------------------- 機能ここまで-------------------------------
    // ---------------------------------------------------------------------------- 機能ここまで-------------------------------
    // ---------------------------------------------------------------------------- 機能ここまで-------------------------------
    // ---------------------------------------------------------------------------- 機能ここまで-------------------------------

    /// <summary>
    /// 移動時間割分の移動距離を求める
    /// </summary>
    /// <param name="speed"></param>
    /// <returns></returns>
    private static float timerMove(float speed)
    {
        // Returns speed unchanged, so gotoTarget's step per call equals speed and is not scaled by
        // frame time.
        return (speed);
    }
}
