/*
 * Spins the object each frame about one local axis by speed times frame time, so speed is degrees
 * per second.
 */
using UnityEngine;

namespace ZenvoRix {
public class ConstantRotate : MonoBehaviour {
		
	private float increase;
	
	public enum RotatingAxis {X,Y,Z};
	public RotatingAxis axis = RotatingAxis.Z;
	
	public float speed = 1.0f;
	private bool on = true;
	
	void Update ()
	{
		if(!on) return;
		
		this.increase = this.speed*Time.deltaTime;
		
		transform.Rotate ( axis==RotatingAxis.X? this.increase:0.0f,axis==RotatingAxis.Y? this.increase:0.0f,axis==RotatingAxis.Z? this.increase:0.0f);
	}
	
	/// <summary>
	/// Holds the last step taken, even while off.
	/// </summary>
	public float GetLastIncrease()
	{
		return this.increase;	
	}
	
	public void Toggle(bool _on)
	{
		on = _on;	
	}
	
	public bool IsOn()
	{
		return on;	
	}
	
}
}
