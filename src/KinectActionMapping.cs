using UnityEngine;

public class KinectActionMapping : MonoBehaviour 
{
	// HEADER Buttons
	[Header("Buttons")]
	
	// INPUT Take Off
	[SerializeField]
	private bool inputTakeOff;
	
	// INPUT Claim
	[SerializeField]
	private bool inputClaim;
	
	// INPUT Jump
	[SerializeField]
	private bool inputJump;
	
	// INPUT Grab
	[SerializeField]
	private bool inputGrab;

	// HEADER AXES
	[Header("Axes")]
	
	// INPUT Acceleration
	[Range(-1, 1)]
	[SerializeField]
	private float inputAcceleration;
	
	// INPUT Rotation (Lift)
	[Range(-1, 1)]
	[SerializeField]
	private float inputRotation;
    
	// METHOD Start
	public void Start ()
	{
		// RESET INPUT Take Off
		inputTakeOff = false;
		
		// RESET INPUT Claim
		inputClaim = false;
		
		// RESET INPUT Jump
		inputJump = false;
		
		// RESET INPUT Grab
		inputGrab = false;

		// RESET INPUT Acceleration
		inputAcceleration = 0.0f;
	
		// RESET INPUT Rotation
		inputRotation = 0.0f;
	}
	
	public void SetTakeOff(bool isTakeOff)
	{
		// SET INPUT Take Off
		inputTakeOff = isTakeOff;
		
		// INPUT HANDLE Take Off
		HandleTakeOff(inputTakeOff);
	}
	
	public void SetClaim(bool isClaim)
	{
		// SET INPUT Claim
		inputClaim = isClaim;
		
		// INPUT HANDLE Claim
		HandleClaim(inputClaim);
	}
	
	public void SetJump(bool isJump)
	{
		// SET INPUT Jump
		inputJump = isJump;
		
		// INPUT HANDLE Jump
		HandleJump(inputJump);
	}
	
	public void SetGrab(bool isGrab)
	{
		// SET INPUT Grab
		inputGrab = isGrab;
		
		// INPUT HANDLE Grab
		HandleGrab(inputGrab);
	}
	
	public void SetAcceleration(float accel)
	{
		// SET INPUT Acceleration
		inputAcceleration = Mathf.Clamp(accel, -1.0f, 1.0f);
		
		// INPUT HANDLE Acceleration
		HandleAcceleration(inputAcceleration);
	}
	
	public void SetRotation(float rotation)
	{
		// SET INPUT Rotation
		inputRotation = Mathf.Clamp(rotation, -1.0f, 1.0f);
		
		// INPUT HANDLE Rotation
		HandleRotation(inputRotation);
	}
	
	
	// METHOD Take Off
	private void HandleTakeOff(bool isTakeOff)
	{
		if (isTakeOff == true)
		{
			// DEBUG : Take Off (DOWN)
			Debug.Log("Take Off - [ON]");
		}
		else
		{
			// DEBUG : Take Off (UP)
			Debug.Log("Take Off - [OFF]");
		}
	}
	
	// METHOD Claim
	private void HandleClaim(bool isClaim)
	{
		if (isClaim == true)
		{
			// DEBUG : Claim (DOWN)
			Debug.Log("Claim - [ON]");
		}
		else
		{
			// DEBUG : Claim (UP)
			Debug.Log("Claim - [OFF]");
		}
	}
	
	// METHOD Jump
	private void HandleJump(bool isJump)
	{
		if (isJump == true)
		{
			// DEBUG : Jump (DOWN)
			Debug.Log("Jump - [ON]");
		}
		else
		{
			// DEBUG : Jump (UP)
			Debug.Log("Jump - [OFF]");
		}
	}
	
	
	// METHOD Grab
	private void HandleGrab(bool isGrab)
	{
		if (isGrab == true)
		{
			// DEBUG : Grab (DOWN)
			Debug.Log("Grab - [ON]");
		}
		else
		{
			// DEBUG : Grab (UP)
			Debug.Log("Grab - [OFF]");
		}
	}
	
	// METHOD Acceleration
	private void HandleAcceleration(float accel)
	{
		// DEBUG : Acceleration
		Debug.Log("Acceleration : " + accel);
	}
	
	// METHOD Rotation
	private void HandleRotation(float rotation)
	{
		// DEBUG : Rotation
		Debug.Log("Rotation : " + rotation);
	}


}
