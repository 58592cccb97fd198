/*
 * Drives one player's split-screen third-person camera. Each unpaused frame it turns right-stick
 * input into a yaw and clamped pitch, and casts a ray from a pivot above the player toward the
 * camera so walls pull it in. It then places the camera along that ray and aims it at the pivot.
 * It slows turning when another unobstructed player is within 10 degrees of its view, exposes the
 * aimed point and the nearest such player, and draws the crosshair in its screen quarter. At game
 * end the winner's camera spins and grows to fill the screen while the others drop behind it.
 */
using UnityEngine;
using System.Collections;

public class CameraController : MonoBehaviour
{
		/// <summary>
		/// Accumulated angles in degrees: x is pitch, clamped to -60..60, and y is yaw; z is never
		/// changed.
		/// </summary>
		Vector3 v3TotalRotation = new Vector3(0.0f, 0.0f, 0.0f);
	
		Transform Player;
		
		Vector3 v3RotationAngle;

	/// <summary>
	/// Furthest the camera may sit from the pivot; read from PlayerStats in Start and set to 4 when
	/// this camera becomes the winner's orbit camera.
	/// </summary>
	float fMaxCameraZoomDistance;
		float fTurnaroundRotationTotal;
		float fTurnaroundRotation;
	
		bool bTurnedAround;
	
		/// <summary>
		/// Turn-rate multiplier, reset to 0.1 times Sensitivity while the stick is idle and raised
		/// toward 1 while it is held.
		/// </summary>
		float fCameraSpeed;
	
		/// <summary>
		/// Height of the pivot above the player that the camera circles and looks at, recomputed
		/// from the pitch in CastCameraRay.
		/// </summary>
		float fDistanceAbovePlayer;
	float fDistanceBetweenCameraAndPlayer;
	
		RaycastHit rayHitInfoCamera;
		RaycastHit rayHitInfoTarget;
		RaycastHit rayHitInfoOtherPlayer;

		float fCameraZoomDistance;

		float fDegreesToRadians = Mathf.Deg2Rad;
	
		Vector3 v3RayCastDirectionCamera;
		Vector3 v3RayCastDirectionTarget;

		int PlayerNumber;

		bool bOrbit;

		public static bool bDrawGUI;

		bool bDrawWinner;

		bool bWinner;

		PlayerStateManager StateManager;

		/// <summary>
		/// Transforms of players 1 to 4 in that order; rotation code runs only once
		/// bGotPlayerTransforms shows they are filled.
		/// </summary>
		Transform[] playertransforms;
		bool bGotPlayerTransforms = false;
		/// <summary>
		/// Flags by player number minus one, set by DetectMagnetism; the slot whose transform is
		/// this camera's own player is skipped and stays false.
		/// </summary>
		bool[] SeekPlayers;

		Transform NearestTarget;

		PlayerStats Stats_;

		LevelStats LevelStats_;

		// Use this for initialization
		void Start ()
		{
				bOrbit = false;

				bDrawGUI = true;

				bDrawWinner = false;

				// Handler is removed in OnDestroy so a destroyed camera is not called by the
				// static event.
				ScoreManager.OnEndGame += Orbit;

				LevelStats_ = Constants.MustGetComponent<LevelStats>(Constants.MustFindObject("LevelSettings")) as LevelStats;
		

				Stats_ = GameObject.Find ("LevelSettings").GetComponent<PlayerStats> ();

				fMaxCameraZoomDistance = Stats_.MaxCameraZoomDistance;

				// Players are gathered in a coroutine because PlayerStats may not be initialized
				// yet; until then Update skips rotation.
				StartCoroutine ("GetPlayerTransforms");
				SeekPlayers = new bool[4];
		}

		IEnumerator GetPlayerTransforms ()
		{
				PlayerStats stats_ = GameObject.Find ("LevelSettings").GetComponent<PlayerStats> ();
		
				while (!stats_.IsInitialized) {
						yield return null;
				}
		
				playertransforms = new Transform[]{ stats_.GetPlayer (1).transform,
						stats_.GetPlayer (2).transform,
						stats_.GetPlayer (3).transform,
						stats_.GetPlayer (4).transform };

				bGotPlayerTransforms = true;
		}

		/// <summary>
		/// Runs on every subscribed camera at game end: all hide the crosshair, the winner's camera
		/// starts orbiting with the winner text, and the others get depth -2 so they render beneath
		/// it.
		/// </summary>
		public void Orbit (int iPlayerNumberWin)
		{
				bDrawGUI = false;

				if (PlayerNumber == iPlayerNumberWin)
				{
						bOrbit = true;

					fMaxCameraZoomDistance = 4.0f;

						bDrawWinner = true;

				}
				else
				{
						this.gameObject.camera.depth = -2;
				}

		}
	
		/// <summary>
		/// Must be called before the first Update, which dereferences Player and StateManager every
		/// frame; PlayerNumber chooses the screen quarter and the winning camera.
		/// </summary>
		public void Initialize (Transform player_, PlayerStateManager stateManager_, int playerNumber_)
		{
				Player = player_;
				StateManager = stateManager_;
				PlayerNumber = playerNumber_;
		}
		
		void Update ()
		{
			if( !GlobalVariables.IsGamePaused() )
			{
				// The ray uses last frame's rotation because the rotation is updated afterwards;
				// SetCameraPosition then uses this ray's hit.
				CastCameraRay ();
				
				GetTargetPoint ();
				
				if (bGotPlayerTransforms) {
						if (!bOrbit) {
								UpdateCameraRotation ();
						} else {
								OrbitBehavior ();
								IncreaseCameraSize ();
						}
				}
				
				SetCameraPosition ();
			}
		}

		void OnGUI ()
		{
			if( !GlobalVariables.IsGamePaused() )
			{
				if (bDrawGUI == true) 
				{
						// Centres the crosshair in this player's quarter, GUI y counting down from
						// the top: 1 top-left, 2 top-right, 3 bottom-left, 4 bottom-right. At
						// 1920x1080 with a 64x64 texture, player 2 gets x = 480*3 - 32 = 1408, y =
						// 270 - 32 = 238; other numbers leave an empty rect.
						Rect textureRect = new Rect();

						switch(PlayerNumber)
						{
						case 1:

								textureRect = new Rect(
									Screen.width/4 - Stats_.Crosshairs[StateManager.GetPlayerNumber() - 1].width/2, 
									Screen.height/4 - Stats_.Crosshairs[StateManager.GetPlayerNumber() - 1].height/2, 
									Stats_.Crosshairs[StateManager.GetPlayerNumber() - 1].width,
									Stats_.Crosshairs[StateManager.GetPlayerNumber() - 1].height);

								break;
						case 2:

								textureRect = new Rect(
									Screen.width/4 * 3 - Stats_.Crosshairs[StateManager.GetPlayerNumber() - 1].width/2, 
									Screen.height/4 - Stats_.Crosshairs[StateManager.GetPlayerNumber() - 1].height/2, 
									Stats_.Crosshairs[StateManager.GetPlayerNumber() - 1].width,
									Stats_.Crosshairs[StateManager.GetPlayerNumber() - 1].height);
								
								break;
						case 3:
								
								textureRect = new Rect(
									Screen.width/4 - Stats_.Crosshairs[StateManager.GetPlayerNumber() - 1].width/2, 
									Screen.height/4 * 3 - Stats_.Crosshairs[StateManager.GetPlayerNumber() - 1].height/2, 
									Stats_.Crosshairs[StateManager.GetPlayerNumber() - 1].width,
									Stats_.Crosshairs[StateManager.GetPlayerNumber() - 1].height);
								
								break;
						case 4:
								
								textureRect = new Rect(
									Screen.width/4 * 3 - Stats_.Crosshairs[StateManager.GetPlayerNumber() - 1].width/2, 
									Screen.height/4 * 3 - Stats_.Crosshairs[StateManager.GetPlayerNumber() - 1].height/2, 
									Stats_.Crosshairs[StateManager.GetPlayerNumber() - 1].width,
									Stats_.Crosshairs[StateManager.GetPlayerNumber() - 1].height);
								
								break;
						}
				
						
						GUI.Label (textureRect, Stats_.Crosshairs [StateManager.GetPlayerNumber () - 1]);
				}

				if( bDrawWinner == true )
				{


					if (LevelStats_.IsTeamGame)
					{
						
						TeamDeathMatch_ScoreManager Score_ = Constants.FindScoreManager() as TeamDeathMatch_ScoreManager;
						
						// Names the team at index 1 of GetSortedTeams, converted through
						// TeamColors and upper-cased.
						string TeamName = ((TeamColors)Score_.GetSortedTeams()[1].Number).ToString().ToUpper();

						// Font size scales with width, 150 at 1900 pixels; integer division gives
						// 101 at 1280.
						Stats_.CustomLabel.fontSize = (Screen.width * 150) / 1900;
						GUI.Label( new Rect(Screen.width*0.17f, Screen.height*0.75f, 90, 90), TeamName + " TEAM WINS!", Stats_.CustomLabel);
						
					}
					else
					{
						Stats_.CustomLabel.fontSize = (Screen.width * 150) / 1900;
						GUI.Label( new Rect(Screen.width*0.17f, Screen.height*0.75f, 90, 90), "PLAYER "+PlayerNumber+" WINS!", Stats_.CustomLabel);
					}

				}
			}
		}

		/// <summary>
		/// Spins the yaw by 0.5 * Sensitivity * fCameraSpeed degrees per frame, not scaled by frame
		/// time; fCameraSpeed keeps its last value because UpdateCameraSpeed is not called while
		/// orbiting.
		/// </summary>
		void OrbitBehavior()
		{
			v3RotationAngle = new Vector3( 0.0f, 0.0f, 0.0f);

			v3RotationAngle += new Vector3(0.0f, 0.5f, 0.0f) * Stats_.Sensitivity * fCameraSpeed;

			v3TotalRotation += v3RotationAngle;

			if( v3TotalRotation.x > 60.0f )
			{
				v3TotalRotation.x = 60.0f;
			}
			if( v3TotalRotation.x < -60.0f)
			{
				v3TotalRotation.x = -60.0f;
			}
		}

		/// <summary>
		/// Moves the viewport 3% of the remaining way toward full screen each frame: a width of 0.5
		/// becomes 0.515, then about 0.5296, approaching 1.
		/// </summary>
		void IncreaseCameraSize()
		{

			Vector2 v3_ = new Vector2(this.gameObject.camera.rect.x, this.gameObject.camera.rect.y);

			Vector2 v3s_ = new Vector2(this.gameObject.camera.rect.width, this.gameObject.camera.rect.height);

			v3_ = Vector2.Lerp( v3_, Vector2.zero, 0.03f);
			
			v3s_ = Vector2.Lerp( v3s_, Vector2.one, 0.03f);

			this.gameObject.camera.rect = new Rect( v3_.x, v3_.y, v3s_.x, v3s_.y);
		}

		void UpdateCameraRotation ()
		{
				// Look Up and Down
				v3RotationAngle = new Vector3 (0.0f, 0.0f, 0.0f);
				// Pitch turns at 0.8 of the yaw rate; the 60 * Time.deltaTime factor makes one 60
				// fps frame the unit, so turn speed per second is frame-rate independent.
				v3RotationAngle += new Vector3 (InputManager.Instance.GetStick (InputNames.RightStick, StateManager.GetPlayerNumber ()).y, 
										0.0f, 
										0.0f) * Stats_.Sensitivity * fCameraSpeed * 0.8f * 60.0f * Time.deltaTime;
				
				// Look Left and Right
				v3RotationAngle += new Vector3 (0.0f, 
										InputManager.Instance.GetStick (InputNames.RightStick, StateManager.GetPlayerNumber ()).x, 
										0.0f) * Stats_.Sensitivity * fCameraSpeed * 60.0f * Time.deltaTime;
				
				// Magnetism may shrink this frame's v3RotationAngle before it is added, while the
				// speed update only affects the next frame.
				DetectMagnetism ();
				FindNearestTarget ();
				UpdateCameraSpeed ();
				
				v3TotalRotation += v3RotationAngle;
				
				if (v3TotalRotation.x > 60.0f) {
						v3TotalRotation.x = 60.0f;
				}
				if (v3TotalRotation.x < -60.0f) {
						v3TotalRotation.x = -60.0f;
				}
		}
	
		void UpdateCameraSpeed ()
		{
				// With Sensitivity 1, speed starts at 0.1 and gains 0.02 per frame while the stick
				// is used, reaching the cap of 1 after 45 frames.
				if (InputManager.Instance.IsStickUsed(InputNames.RightStick, StateManager.GetPlayerNumber ()) == true) {
						fCameraSpeed += 0.02f * Stats_.Sensitivity;
					
						if (fCameraSpeed > 1.0f) {
								fCameraSpeed = 1.0f;
						}
				} else {
						fCameraSpeed = 0.1f * Stats_.Sensitivity;
				}
		}
		
		void CastCameraRay ()
		{
				// Unit direction from pivot toward camera: yaw 0, pitch 0 gives (0, 0, -1).
				// Horizontal parts are scaled by 1 - |sin pitch|, so pitch 30 gives 0.5 horizontal
				// and 0.5 vertical, normalizing to a 45-degree rise.
				if (v3TotalRotation.x > 0.0f) {
						
						v3RayCastDirectionCamera = new Vector3 (-Mathf.Sin (v3TotalRotation.y * fDegreesToRadians) * (1 - (Mathf.Sin (v3TotalRotation.x * fDegreesToRadians))),
							Mathf.Sin (v3TotalRotation.x * fDegreesToRadians),
							-Mathf.Cos (v3TotalRotation.y * fDegreesToRadians) * (1 - (Mathf.Sin (v3TotalRotation.x * fDegreesToRadians)))).normalized;
						
				}
				
				else {
						v3RayCastDirectionCamera = new Vector3 (-Mathf.Sin (v3TotalRotation.y * fDegreesToRadians) * (1 + (Mathf.Sin (v3TotalRotation.x * fDegreesToRadians))),
							Mathf.Sin (v3TotalRotation.x * fDegreesToRadians),
							-Mathf.Cos (v3TotalRotation.y * fDegreesToRadians) * (1 + (Mathf.Sin (v3TotalRotation.x * fDegreesToRadians)))).normalized;
				  
				}

				// The pivot rises with pitch by up to 60/90 of a unit at the clamp, starting from
				// 1.5 normally and 0.1 while orbiting.
				if( bOrbit == false )
				{
						fDistanceAbovePlayer = 1.5f + Mathf.Abs (v3TotalRotation.x / 90f);
				}
				else
				{
						fDistanceAbovePlayer = 0.1f + Mathf.Abs (v3TotalRotation.x / 90f);
				}
				
				// On a miss the hit point is put at the maximum zoom distance, so ZoomCamera
				// treats open space as max distance.
				if (!Physics.Raycast (Player.transform.position + new Vector3 (0.0f,
																		fDistanceAbovePlayer,
																		0.0f), v3RayCastDirectionCamera, out rayHitInfoCamera)) {
						rayHitInfoCamera.point = Player.transform.position + new Vector3 (0.0f, fDistanceAbovePlayer, 0.0f) + v3RayCastDirectionCamera * fMaxCameraZoomDistance;
				}
				
				Debug.DrawRay (Player.transform.position + new Vector3 (0.0f, 
																		fDistanceAbovePlayer, 
																		0.0f), v3RayCastDirectionCamera);
		}
	
		void SetCameraPosition ()
		{
				// Places the camera fCameraZoomDistance along the ray from the pivot, snapping for
				// a precision camera or closing 10 * deltaTime of the gap per frame, then aims it
				// at the pivot.
				ZoomCamera (false);
				
				Vector3 v3_ = Player.transform.position + new Vector3 (0.0f,
																		fDistanceAbovePlayer,
																		0.0f) + (v3RayCastDirectionCamera * (fCameraZoomDistance));
				
				if (Stats_.IsPrecisionCamera) {
						transform.position = v3_;
				} else {
						transform.position = Vector3.Lerp (transform.position, 
							v3_, 10.0f * Time.deltaTime);
				}
				
				transform.LookAt (Player.transform.position + new Vector3 (0.0f, 
																		fDistanceAbovePlayer, 
																		0.0f));
		}
	
		void ZoomCamera (bool ManuallyZooming_)
		{
				fDistanceBetweenCameraAndPlayer = (Player.transform.position + new Vector3 (0.0f,
																				fDistanceAbovePlayer,
																				0.0f) - rayHitInfoCamera.point).magnitude;

				// A wall closer than the max snaps the zoom to it at once; otherwise the zoom
				// eases back. With max 6, a wall at 3 gives 3 immediately, and once it is gone the
				// zoom grows toward 6 over several frames.
				if (ManuallyZooming_ == true && fDistanceBetweenCameraAndPlayer > Stats_.MinCameraZoomDistance) {
						fCameraZoomDistance = Mathf.Lerp (fCameraZoomDistance, 
										Stats_.MinCameraZoomDistance, 10.0f * Time.deltaTime);
				} else if (fDistanceBetweenCameraAndPlayer < fMaxCameraZoomDistance) {
						fCameraZoomDistance = fDistanceBetweenCameraAndPlayer;
				} else {
						fCameraZoomDistance = Mathf.Lerp (fCameraZoomDistance, 
											fMaxCameraZoomDistance, 5.0f * Time.deltaTime);
				}
		}
	
		/// <summary>
		/// Flags each other player within 10 degrees of the camera's forward with nothing hit on
		/// the line from the camera, and cuts this frame's turn input to 66% once, however many are
		/// seen.
		/// </summary>
		void DetectMagnetism ()
		{
				bool SeeEnemy = false;

				for (int i = 0; i < 4; i++) {
						if (playertransforms [i] != Player) {
								float magnetismVisionConeWidth = 10.0f;

								Vector3 directionToTarget = (playertransforms [i].position - this.transform.position);

								float angleBetweenCameraAndPosition = Vector3.Angle (directionToTarget.normalized, transform.forward);

								if (angleBetweenCameraAndPosition < magnetismVisionConeWidth) {
										if (!Physics.Raycast (this.transform.position, directionToTarget, directionToTarget.magnitude)) {

												SeekPlayers [i] = true;

												if (!SeeEnemy) {
														SeeEnemy = true;

														v3RotationAngle = v3RotationAngle * 0.66f;
												}

										} else {
												SeekPlayers [i] = false;
										}
								} else {
										SeekPlayers [i] = false;
								}
						}
				}
		}
	
		/// <summary>
		/// Chooses the flagged player closest to this player, not to the camera; null when none are
		/// flagged.
		/// </summary>
		void FindNearestTarget ()
		{
				NearestTarget = null;

				for (int i = 0; i < 4; i++) {
						if (SeekPlayers [i] == true) {
								if (NearestTarget) {
										if ((Player.position - playertransforms [i].position).magnitude < (Player.position - NearestTarget.position).magnitude) {
												NearestTarget = playertransforms [i];
										}
								} else {
										NearestTarget = playertransforms [i];
								}
						}
				}
		}
		
		/// <summary>
		/// Casts from the pivot opposite the camera direction, through the crosshair, and returns
		/// the hit point; the raycast's bool result is not used.
		/// </summary>
		public Vector3 GetTargetPoint ()
		{
				v3RayCastDirectionTarget = -v3RayCastDirectionCamera;

				Physics.Raycast (Player.transform.position + new Vector3 (0.0f,
																		fDistanceAbovePlayer,
				                                                          	0.0f), v3RayCastDirectionTarget, out rayHitInfoTarget);

				return rayHitInfoTarget.point;
		}
	
		public Vector3 GetRotation ()
		{
				return v3TotalRotation;
		}

		public Transform GetEnemyPlayer ()
		{
				return NearestTarget;
		}

		void OnDestroy()
		{
				ScoreManager.OnEndGame -= Orbit;
		}
}
