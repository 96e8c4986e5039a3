/*
 * Moves this object at a steady speed along cubic Bézier segments that join the points in order,
 * with each point's tangent pointing between its neighbours. Each frame, Update calls Move, which
 * searches for the curve parameter whose point lies about speed × deltaTime away, then places and
 * turns the object there. When a non-looping path runs past its last segment, Plot sets stop, and
 * Update then sends functionName to target exactly once. OnEnable restarts from segment 0, and the
 * gizmo draws the same segments.
 */
using UnityEngine;
using Pathfinding;

public class ParkBazierMover : MonoBehaviour
{
	public Transform[] points;

	public Transform target;

	public string functionName;

	public float speed = 1f;
	public float tangentLengths = 5f;
	public bool loop = true;
	public float offSet = 0.1f;
	public float rotationOffset = 0.01f;

	private bool msgSendFlag = false;

	private float time = 0;

	private bool stop = false;

	void OnEnable()
	{
		time = 0f;
		stop = false;
		msgSendFlag = false;
	}

	// Update is called once per frame
	void Update()
	{
		if (!stop)
			Move(true);
		else if (target != null && !string.IsNullOrEmpty(functionName) && !msgSendFlag)
		{
			target.gameObject.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
			msgSendFlag = true;
		}
	}

	Vector3 Plot(float t)
	{
		//参数t为整数表示过点，小数为过切线的点
		//单段的参数为0~1，若长度超出，则单段参数为1，使用另一段进行计算
		//在t间做一个线性插值
		int N = points.Length;
		int index = Mathf.FloorToInt(t);
		// A segment needs points index and index + 1; e.g. with four points, t = 3.2 gives index
		// 3, and 3 + 2 > 4, so the last segment 2 is used and motion stops.
		if (!loop && index + 2 > N) //越界判断，到达终点
		{
			index = N - 2;
			stop = true;
		}
		//构造三段贝塞尔曲线
		//N段则为3N个点，各段首尾相接，则为3N - 3个点，loop的话就是3N个点
		Vector3 tangent1 = (points[(index + 1) % N].position - points[(index) % N].position).normalized - (points[(index - 1 + N) % N].position - points[(index) % N].position).normalized;
		tangent1 = tangent1.normalized;
		Vector3 tangent2 = (points[(index + 2) % N].position - points[(index + 1) % N].position).normalized - (points[(index + N) % N].position - points[(index + 1) % N].position).normalized;
		tangent2 = tangent2.normalized;

		//调试用，绘制切线
		Debug.DrawLine(points[(index + 0) % N].position, points[(index + 0) % N].position + tangent1 * tangentLengths, Color.red);
		Debug.DrawLine(points[(index + 1) % N].position - tangent2 * tangentLengths, points[(index + 1) % N].position, Color.green);

		//每段贝塞尔曲线由4个点组成
		return AstarMath.CubicBezier(points[index % N].position, points[index % N].position + tangent1 * tangentLengths, points[(index + 1) % N].position - tangent2 * tangentLengths,
		                             points[(index + 1) % N].position, t - index);
	}

	void Move(bool progress)
	{
		//均匀移动算法，计算曲线长度，已知时间做移动
		//计算时间做线性插值，将位置插值改为时间插值，逐渐逼近当前位置

		//====使用二分法找到合适的目标位置
		float t0 = time;
		float t1 = time + 1;
		// Bisection over one unit of t ahead: a sample farther than the per-frame step lowers the
		// upper bound, otherwise the lower bound rises; distances are compared squared, so no
		// square roots are taken.
		while (t1 - t0 > offSet)
		{
			float midT = (t0 + t1) / 2f;
			Vector3 pos = Plot(midT);

			float distanceForTime = speed * Time.deltaTime;
			float distance = (pos - transform.position).sqrMagnitude;

			if (distance > distanceForTime * distanceForTime)
				t1 = midT;
			else
				t0 = midT;
		}
		time = (t0 + t1) / 2f;

		//====移动到这个时间点
		Vector3 posi = Plot(time);
		// Facing comes from a point slightly further along the curve.
		Vector3 targetForward = Plot(time + rotationOffset);
		transform.position = posi;
		transform.rotation = Quaternion.LookRotation(targetForward - posi);
	}

	public void OnDrawGizmos()
	{
		if (points.Length >= 3)
		{
			for (int i = 0; i < points.Length; i++)
			{
				if (points[i] == null)
					return;
			}

			for (int i = 0; i < points.Length; i++)
			{
				//=========计算三段贝塞尔曲线，三段加四点模式
				int N = points.Length;

				Vector3 tangent1 = (points[(i + 1) % N].position - points[(i) % N].position).normalized - (points[(i - 1 + N) % N].position - points[(i) % N].position).normalized;
				tangent1 = tangent1.normalized;
				Vector3 tangent2 = (points[(i + 2) % N].position - points[(i + 1) % N].position).normalized - (points[(i + N) % N].position - points[(i + 1) % N].position).normalized;
				tangent2 = tangent2.normalized;

				//每段贝塞尔曲线由4个点组成
				Vector3 lastPoint = points[i].position;
				for (int j = 1; j <= 100; j++)
				{
					Vector3 path = AstarMath.CubicBezier(points[i].position, points[i].position + tangent1 * tangentLengths, points[(i + 1) % N].position - tangent2 * tangentLengths, points[(i + 1) % N].position, j / 100f);
					Gizmos.DrawLine(lastPoint, path);
					lastPoint = path;
				}
			}
		}
	}
}
