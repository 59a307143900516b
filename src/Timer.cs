/// <summary>
/// Adds up elapsed time while running. When the total goes strictly above the trigger time, it
/// stops itself and raises tick once. Continue resumes without resetting the total, while Restart
/// sets it back to zero.
/// </summary>
public class Timer {

	public delegate void EventHandler();
	public event EventHandler tick;

	private bool b_Tricking;

	private float f_CurTime;
	private float f_TriggerTime;

	public Timer(float second) {
		f_CurTime = 0;
		f_TriggerTime = second;
	}
	
	public void Start() {
		b_Tricking = true;
	}

	public void Update(float deltaTime) {
		if(b_Tricking) {
			f_CurTime += deltaTime;
			if(f_CurTime > f_TriggerTime) {
				b_Tricking = false;
				tick();
			}
		}
	}

	public void Stop() {
		b_Tricking = false;
	}

	public void Continue() {
		b_Tricking = true;
	}

	public void Restart() {
		b_Tricking = true;
		f_CurTime = 0;
	}

	public void ResetTriggerTime(float second) {
		f_TriggerTime = second;
	}
}
