/*
 * Picks the player's movement state each frame from input and health, and applies speeds and a
 * health drain rate for that state. LeftShift while health is not low selects Running. Any state
 * other than Running, Crouching or BeingAttacked becomes Walking when a WASD key is held,
 * otherwise Standing. Running falls back to Standing when the motor's velocity is zero or health
 * becomes low. Disabled game input forces Standing last. SwitchState runs every frame and writes
 * PlayerHealth.actualReduceRate as a multiple of HealthReduceRate, plus the CharacterMotor speed
 * limits.
 */
using UnityEngine;

public class PlayerState : MonoBehaviour {

	public PlayerStateEnum  playerState;
	public PlayerFoundState playerFoundState;
	PlayerAttacked  playerAttackedScript;
	PlayerHealth    healthScript;
	public GameObject runParticle;
	public GameManager gameManager;
	
	public float walkingSpeed    = 5.0f;
    public float lowWalkingSpeed = 5.0f;
	public float runningSpeed    = 8.5f;
	public float crouchingSpeed  = 3.0f;
	private float stamina        = 1.0f;
	
	// Use this for initialization
	void Start () {
		playerAttackedScript = GetComponent<PlayerAttacked>();
		healthScript         = GetComponent<PlayerHealth>();
		
		if (runParticle == null) {
				runParticle = GameObject.Find ("Run Particle");
		}				
		
		if(gameManager == null)
		{
			gameManager = GameObject.Find ("GameManager").GetComponent<GameManager>();
		}
		
		if (runParticle == null) {
				Debug.LogError ("Run particle effects must be attached to the PlayerState script!");
		}
		
		// Run particles start off; only the Running case turns them on.
		runParticle.particleSystem.enableEmission = false;
		
	}
	
	// Update is called once per frame
	void Update () {
      
      // Running is set before the checks below, so in the same frame the Running branch can drop
      // straight back to Standing if the player is not moving.
      if (Input.GetKey(KeyCode.LeftShift) && !healthScript.healthLow)
      {
          SwitchState(PlayerStateEnum.Running);
      } 
      
      if ( (playerState != PlayerStateEnum.Running)&&(playerState != PlayerStateEnum.Crouching)&&(playerState != PlayerStateEnum.BeingAttacked) )
      {
          if ( (Input.GetKey(KeyCode.W))||(Input.GetKey(KeyCode.A))||(Input.GetKey(KeyCode.S))||(Input.GetKey(KeyCode.D)) )
          {
              SwitchState(PlayerStateEnum.Walking);
          } else {
              SwitchState(PlayerStateEnum.Standing);
          }
      } else if (playerState == PlayerStateEnum.Running) {
          // Compares the squared velocity to exactly zero.
          if ( (GetComponent<CharacterMotor>().movement.velocity.sqrMagnitude == 0f)||(healthScript.healthLow) )
          {
          	  SwitchState (PlayerStateEnum.Standing);
          }
      }
      
		// Runs last, so it overrides any state chosen above on this frame.
		if (!gameManager.enableInput)
		{
			SwitchState(PlayerStateEnum.Standing);
		}
	}
	
	void SwitchState (PlayerStateEnum state)
	{
			// Applied even when the state is unchanged, so walking speeds follow health every
			// frame.
			playerState = state;
			
			if (playerState != PlayerStateEnum.Running) {
					runParticle.particleSystem.enableEmission = false;
			}
				
			switch (playerState)
			{
				case (PlayerStateEnum.Standing):
					// Standing does not drain health.
					GetComponent<PlayerHealth>().actualReduceRate = GetComponent<PlayerHealth>().HealthReduceRate * 0.0f;	
					break;
					
				case (PlayerStateEnum.Walking):
					GetComponent<PlayerHealth>().actualReduceRate = GetComponent<PlayerHealth>().HealthReduceRate * 1.0f;
					// Speed scales with health: walkingSpeed 5 at health 0.6 gives 3, which is
					// then raised to lowWalkingSpeed. With both defaults at 5, any health below 1
					// gives 5.
					GetComponent<CharacterMotor>().movement.maxForwardSpeed  = walkingSpeed * GetComponent<PlayerHealth>().health;
					GetComponent<CharacterMotor>().movement.maxSidewaysSpeed = walkingSpeed * GetComponent<PlayerHealth>().health;
					GetComponent<CharacterMotor>().movement.maxBackwardsSpeed = walkingSpeed * GetComponent<PlayerHealth>().health;
                    
                    if (GetComponent<CharacterMotor>().movement.maxForwardSpeed < lowWalkingSpeed)
                    {
                        GetComponent<CharacterMotor>().movement.maxForwardSpeed = lowWalkingSpeed;
					    GetComponent<CharacterMotor>().movement.maxSidewaysSpeed = lowWalkingSpeed;
					    GetComponent<CharacterMotor>().movement.maxBackwardsSpeed = lowWalkingSpeed;
                    }
                    
					break;
					
				case (PlayerStateEnum.Running):
					runParticle.particleSystem.enableEmission = true;
					// Running drains health 1.33 times faster and uses a fixed speed, whatever the
					// health.
					GetComponent<PlayerHealth>().actualReduceRate = GetComponent<PlayerHealth>().HealthReduceRate * 1.33f;
					GetComponent<CharacterMotor>().movement.maxForwardSpeed  = runningSpeed;
					GetComponent<CharacterMotor>().movement.maxSidewaysSpeed = runningSpeed;
					GetComponent<CharacterMotor>().movement.maxBackwardsSpeed = runningSpeed;
					break;
					
				case (PlayerStateEnum.Crouching):
					GetComponent<PlayerHealth>().actualReduceRate = GetComponent<PlayerHealth>().HealthReduceRate * 0.33f;
					// Only the forward limit changes; the sideways and backward limits keep their
					// previous values.
					GetComponent<CharacterMotor>().movement.maxForwardSpeed  = crouchingSpeed * GetComponent<PlayerHealth>().health;
					break;
					
				case (PlayerStateEnum.BeingAttacked):
					GetComponent<PlayerHealth>().actualReduceRate = GetComponent<PlayerHealth>().HealthReduceRate * 0.0f;
					// All three limits come from PlayerAttacked's maxSpeed.
					GetComponent<CharacterMotor>().movement.maxForwardSpeed  = playerAttackedScript.maxSpeed;
					GetComponent<CharacterMotor>().movement.maxSidewaysSpeed = playerAttackedScript.maxSpeed;
					GetComponent<CharacterMotor>().movement.maxBackwardsSpeed = playerAttackedScript.maxSpeed;
					break;
					
				case (PlayerStateEnum.Dead):
					GetComponent<PlayerHealth>().actualReduceRate = GetComponent<PlayerHealth>().HealthReduceRate * 0.0f;
					GetComponent<CharacterMotor>().movement.maxForwardSpeed  = 0.0f;
					GetComponent<CharacterMotor>().movement.maxSidewaysSpeed = 0.0f;
					GetComponent<CharacterMotor>().movement.maxBackwardsSpeed = 0.0f;
					break;
					
				default:
					break;
			}
	}
	
	
	public enum PlayerStateEnum {
			Standing,
			Walking,
			Running,
			BeingAttacked,
			Crouching,
			Dead
	}
	
	
	public enum PlayerFoundState {
			Hidden,
			Found,
			Alert,
	}
	
	
	public void setPlayerFoundState (PlayerFoundState state)
	{
			playerFoundState = state;
	}
}
