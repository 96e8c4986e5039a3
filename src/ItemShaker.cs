/*
 * Produces a damped back-and-forth angle: after Start, each GetCurShakeAngle call with the frame
 * time moves the angle at m_fSpeed toward the current end. At each end the amplitude shrinks by
 * the chosen damping, the speed grows by m_fDamping, and the bounce is counted. After the
 * requested number of bounces it stops near zero.
 */
using System;
using UnityEngine;

public class ItemShaker : IDisposable
{
	public enum ShakeDirection{
		Forward,
		Back

	}
	//the shake damping type
	public enum ShakeDampingType{
		SDT_LINER,
		SDT_LOGARITHMIC,
		SDT_POW,
		SDT_CUSTOM
	}
	
	//the defination of the custom damping function
	public delegate float CustomDampingMethod(float delta);

	//the state of shaker
	public enum ShakerState{
		Idle = 0,
		Started,
		Stoped
	}
	private float m_fAngle;
	private int m_nTimes;
	private float m_fDamping;
	private float m_fSpeed;
	private ShakeDirection m_dir;
	private ShakeDampingType m_dampType;
	private CustomDampingMethod m_customDamp; 
	private ShakerState m_state;
	private MonoBehaviour m_behaviour;
	private GameObject m_timerObj;

	private float shakeTime;
	private float shakeAngle;
	private int shakeTimes;

	public ItemShaker(float angle, int times, float damping,float speed, ShakeDampingType type = ShakeDampingType.SDT_LINER
	                  ,CustomDampingMethod method = null )
	{
		m_fAngle = angle;
		m_nTimes = times;
		m_fDamping = damping;
		m_fSpeed = speed;
		m_customDamp = method;
		m_dir = ShakeDirection.Forward;
 		m_dampType = type;
		m_state = ShakerState.Idle;

	}
	
	public ShakerState State
	{
		get{
			return m_state;
		}
	}

	public void Start(){
		// Counters and the current angle are not reset, so a restart continues where the shake
		// left off.
		if (m_state == ShakerState.Idle || m_state == ShakerState.Stoped) {
			m_state = ShakerState.Started;
		}
	 
	}

	public void Stop(){
		if (m_state == ShakerState.Started) {
			m_state = ShakerState.Stoped;
		}
	}

	public float GetCurShakeAngle(float deltaTime){
	 
		float angleZ = 0;
		if (m_state == ShakerState.Started) {
			shakeTime += deltaTime;
			if (m_dir == ShakeDirection.Forward)
			{
				// Example with angle 10, speed 50 and damping 2 (linear): at 60 fps the angle
				// rises about 0.83 per frame, is clamped at 10, the amplitude drops to 8, the
				// direction turns back and the speed becomes 52.
				shakeAngle += deltaTime * m_fSpeed;
				if (shakeAngle >=  m_fAngle)
				{
					shakeAngle = m_fAngle;
					Damping(deltaTime);
					m_dir = ShakeDirection.Back;
					shakeTimes++;
					m_fSpeed += m_fDamping;
				}	
				
			} else {
				
				shakeAngle -=  deltaTime * m_fSpeed;
			
				if (shakeAngle <= -m_fAngle)
				{
					shakeAngle = -m_fAngle;
					Damping(deltaTime);
					m_dir = ShakeDirection.Forward;
					shakeTimes++;
					m_fSpeed += m_fDamping;
				}

			}
			angleZ = shakeAngle;
		}

		// The square root of angleZ is at most 2 when angleZ is between 0 and 4. A negative angle
		// gives NaN, which fails the test, so stopping happens on the positive side or when the
		// shaker is not running.
		if (shakeTimes >= m_nTimes && Mathf.Abs(Mathf.Sqrt( angleZ )) <= 2)
		{
			Stop();
			angleZ = 0;
		}

		return angleZ;
	}


	private void Damping(float deltaTime)
	{
		if (m_dampType == ShakeDampingType.SDT_LINER)
		{
			m_fAngle -= m_fDamping;
		}
		else if (m_dampType == ShakeDampingType.SDT_CUSTOM)
		{
			// The delegate gets the frame time and returns the new amplitude; it must be set when
			// this type is chosen.
			m_fAngle = m_customDamp(deltaTime);
		}
		else if (m_dampType == ShakeDampingType.SDT_POW) 
		{
			// Pow(2, -1) is 0.5, so each bounce halves the amplitude.
			m_fAngle = m_fAngle * Mathf.Pow(2f, -1);
		}
	}

	public int GetShakeTimes()
	{
		return shakeTimes;
	}
	#region IDisposable implementation

	private bool IsDisposed = false;

	/// <summary>
	/// Dispose this instance.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Dispose the specified Diposing.
	/// </summary>
	/// <param name="Diposing">Diposing.</param>
	protected void Dispose(bool Diposing)
	{
		this.IsDisposed = true;
	}

	/// <summary>
	/// Finalizes an instance of the <see cref="ItemShaker"/> class.
	/// </summary>
	~ItemShaker()
	{
		Dispose(false);
	}
	
	#endregion
}
