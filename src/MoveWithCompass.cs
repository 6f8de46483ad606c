using UnityEngine;

public class MoveWithCompass : MonoBehaviour {
	private Quaternion _correction = Quaternion.identity;
	
	private Quaternion _targetCorrection = Quaternion.identity;
	
	private Quaternion _compassOrientation = Quaternion.identity;
	
	private double _lastCompassUpdateTime;
	
	// Use this for initialization
	void Start () {
		Input.gyro.enabled = true;
		Input.compass.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Fixed 90° turns about X and Z map the gyro attitude into Unity's axes.
		Quaternion gyroOrientation = Quaternion.Euler(90.0f, 0.0f, 0.0f) * Input.gyro.attitude * Quaternion.Euler(0.0f, 0.0f, 90.0f);
		
		// Calculate the target correction only once per compass update
		if (Input.compass.timestamp > _lastCompassUpdateTime)
		{
			_lastCompassUpdateTime = Input.compass.timestamp;        

			Vector3 down = Input.gyro.gravity.normalized;
			// North is flattened onto the plane perpendicular to gravity so device tilt does not
			// skew the heading.
			Vector3 north = Vector3.ProjectOnPlane(Input.compass.rawVector, down);
			_compassOrientation = Quaternion.Euler(180.0f, 0.0f, 0.0f) * Quaternion.Inverse(Quaternion.LookRotation(north, -down)) * Quaternion.Euler(0, 0, 90.0f);

			// Maps the gyro frame onto the compass frame and is reused every frame until the next
			// compass reading.
			_targetCorrection = _compassOrientation * Quaternion.Inverse(gyroOrientation);
			
		}
		
		// Interpolate the actual correction slightly to compensate more smoothly for the slow compass updates
		if (Quaternion.Angle(_correction, _targetCorrection) > 45.0f)
			_correction = _targetCorrection;
		
		else
			_correction = Quaternion.Slerp(_correction, _targetCorrection, 0.2f);
		
		transform.rotation = _correction * gyroOrientation;
	}
}
