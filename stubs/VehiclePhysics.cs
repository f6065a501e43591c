// Stand-in for the vehicle physics package (CarDynamics, Drivetrain, Axles, MobileCarController,
// Arcader): plain holders of what the game sets; the bus does not move by itself (the host's
// contacts say where it is).
using UnityEngine;

[System.Serializable]
public class PhysicMaterials { public float grip = 1; }

public class CarDynamics : MonoBehaviour
{
	public float airDensity = 1.2041f;
	public PhysicMaterials[] physicMaterials = { new PhysicMaterials () };
}

public class Drivetrain : MonoBehaviour
{
	public bool autoReverse = true;
	public float powerMultiplier = 1;
	public bool engineRunning;
	public void StartEngine () { engineRunning = true; }
	public void StopEngine () { engineRunning = false; }
}

[System.Serializable]
public class Axle { public float maxSteeringAngle = 35; }

public class Axles : MonoBehaviour { public Axle frontAxle = new Axle (); }

public class MobileCarController : MonoBehaviour
{
	public bool throttle, handBrake, forward = true;
	float steer;
	public void setThrottle () { throttle = true; }
	public void unsetThrottle () { throttle = false; }
	public void setHandBrake () { handBrake = true; }
	public void unsetHandBrake () { handBrake = false; }
	public float getSteerValue () { return steer; }
	public void setSteerValue (float value) { steer = Mathf.Clamp (value, -1, 1); }
	public void setDirection (bool isForward) { forward = isForward; }
	public void unsetSteerLeft () { }
	public void unsetSteerRight () { }
}

public class Arcader : MonoBehaviour { }
