/*
 * Drives a wandering animal bot. While the game is in the Play state, Update moves the bot
 * according to its state and now and then picks a new random state. Near the player it chases and
 * attacks, flees, or walks on, depending on its aggressiveness, and it despawns when too far away.
 * GetHit lowers health, Update calls Death once health reaches zero, and DelayedDestroy removes
 * the body after a timer. ChangeState keeps the Animator parameters in line with state, and every
 * Destroy path first removes the bot from SpawnAnimalBot.Bots.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof (AudioSource))]
public class AnimalBotController : MonoBehaviour
{
	[DoNotSerialize]
	public Renderer meshRenderer = null;
	[DoNotSerialize]
	public Material[] materials;
	public int materialNumber = 0;
	[DoNotSerialize]
	public bool isRandomMaterial = false;

	[DoNotSerialize]
	public Transform spine;

	public BotState state;

	[DoNotSerialize]
	public BotType type;

	[DoNotSerialize]
	public CraftingIngredient[] lootTypes;
	[DoNotSerialize]
	public GameObject lootPrefab;

	public bool isAlive = true;

	[DoNotSerialize]
	public bool pickLootIntoInventory = true;

	[DoNotSerialize]
	public float farDistance = 120f;

	[DoNotSerialize]
	public float distToFollow  = 60f, distToAttack = 5.0f, moveSpeed = 1f;

	public int healthCurrent;
	[DoNotSerialize]
	public int healthMax = 10;

	[DoNotSerialize]
	public int damage = 1;

	float attackTimer;
	[DoNotSerialize]
	public float attackTime = 1f;
	bool canAttack = true;

	[DoNotSerialize]
	public GameObject attackingPlace;

	[DoNotSerialize]
	public bool moveback = false;

	public BotAggressiveness isAggressive = BotAggressiveness.Calm;

	float _runSpeed, _turnSpeed;
	float _speedAnimParam
	{
		// Half the state's integer value; for example, a state valued 4 gives an animator Speed of
		// 2.
		get
		{
			return (int)state/2f;
		}
	}
	Animator _animator;
	Quaternion _tq;
	/// <summary>
	/// Seconds the body stays after death. It only counts down on frames spent in the Play state.
	/// </summary>
	float _deadTimer = 10f;

	
	[DoNotSerialize]
	public GameController gameController;
	Transform _playerTrf;


	void Awake()
	{
		if (this.meshRenderer != null && this.materials.Length > 0)
		{
			// Random.Range with ints excludes the upper bound, so the index always falls within
			// the array.
			if (this.isRandomMaterial)
				this.materialNumber = Random.Range(0, this.materials.Length);

			this.meshRenderer.material = this.materials[this.materialNumber];
		}

		if (this.spine == null)
		{
			this.spine = this.transform.FindChild("Spine");
		}

		// If no GameController exists, reading playerTrf throws; the error is logged and the bot
		// stays without a player reference.
		try
		{
			gameController = FindObjectOfType<GameController>();
			_playerTrf = gameController.playerTrf;
		}
		catch (System.Exception e)
		{
			Debug.LogError("AnimalBotController -> gameController or playerTrf is not set\n" + e.Message);
		}


		healthCurrent = healthMax;
		_animator = GetComponent<Animator>();
		sound = GetComponent<AudioSource>();

		// Only the attack and death clips are required; a missing get-hit clip is skipped later by
		// PlaySound's null check.
		if (soundAttack != null && soundDeath != null)
			hasSound = true;

		
	}

	void OnEnable()
	{
		state = BotState.Walk;
		// Fish have no animator parameters to set.
		if (type != BotType.Fish)
		{
			_animator.SetInteger("State", (int)state);
			_animator.SetFloat("Speed", _speedAnimParam);
		}
	}

	void ChangeState(BotState newState)
	{
		// A bot without an Animator is unregistered and destroyed rather than driven.
		if (_animator == null)
		{
			if (SpawnAnimalBot.Bots.Contains(this))
			{
				SpawnAnimalBot.Bots.Remove(this);
			}
			Destroy(this.gameObject);
			return;
		}

		state = newState;

		if (state == BotState.Idle)
		{
			_animator.SetInteger("State", (int)state);
			_animator.SetFloat("Speed", _speedAnimParam);
			_animator.SetFloat("Randomizer", Random.Range(0f, 1f));
		}
		else if (state == BotState.Run)
		{
			_animator.SetInteger("State", (int)state);
			_animator.SetFloat("Speed", _speedAnimParam);
			// A random yaw rate in degrees per second, chosen only on entering Run; Walk keeps
			// whatever rate was set last.
			_turnSpeed = Random.Range(-65f, 65f);
		}
		else if (state == BotState.Walk)
		{
			_animator.SetInteger("State", (int)state);
			_animator.SetFloat("Speed", _speedAnimParam);
		}
		else if (state == BotState.Attack)
		{
			_animator.SetInteger("State", (int)state);
			// Attack leaves Speed at its previous value.
			_animator.SetFloat("Randomizer", Random.Range(0f, 1f));
		}
	}

	void Update()
	{
 		// game active check
		if (gameController.playerData.gameState != GameState.Play)
			return;
		
		if (isAlive)
		{
			if (healthCurrent > 0)
			{
				if (_animator == null)
				{
					if (SpawnAnimalBot.Bots.Contains(this))
					{
						SpawnAnimalBot.Bots.Remove(this);
					}
					Destroy(this.gameObject);
					return;
				}
			
				if (parentSpawnPoint)
				{
					currentDistanceFromSP = Vector3.Distance(parentSpawnPoint.transform.position, transform.position);
				}

				// Aggressiveness is re-evaluated only once the bot is hurt. Without a parent spawn
				// point, currentDistanceFromSP stays 0, which always counts as inside the 70-unit
				// zone.
				if (healthCurrent < healthMax)
				{
					// if aggressive bot nearby protected area, change aggressiveness to it 
					if (currentDistanceFromSP < aggressiveDistanceFromSP)
					{
						if (isAggressive == BotAggressiveness.Calm)
						{
							isAggressive = BotAggressiveness.Aggressive;
						}
						else if (isAggressive == BotAggressiveness.Weak)
						{
							isAggressive = BotAggressiveness.Flee;
						}
					}
					// restore normal state if nearby no aggressive bot 
					else if (isAggressive == BotAggressiveness.Aggressive)
					{
						isAggressive = BotAggressiveness.Calm;
					}
				}

				// Movement uses the _runSpeed set on the previous frame: Run moves at 5 times that
				// speed, Walk at 3 times, and Idle and Attack do not translate.
				if (state == BotState.Run)
				{
					transform.rotation = Quaternion.Euler(new Vector3(0f, transform.rotation.eulerAngles.y + _turnSpeed * Time.deltaTime, 0f));
					if (!moveback)
						transform.position += transform.forward * _runSpeed * 5f * Time.deltaTime;
					else
						transform.position -= transform.forward * _runSpeed * 5f * Time.deltaTime;
				}
				else if (state == BotState.Walk)
				{
					transform.rotation = Quaternion.Euler(new Vector3(0f, transform.rotation.eulerAngles.y + _turnSpeed * Time.deltaTime, 0f));
					if (!moveback)
						transform.position += transform.forward * _runSpeed * 3f * Time.deltaTime;
					else
						transform.position -= transform.forward * _runSpeed * 3f * Time.deltaTime;
				}
				
				// Checked every 12th frame. Random.Range(0, 80) yields 0 to 79, so each of the
				// three states has a 1-in-80 chance.
				if (Time.frameCount %12 == 0)
				{
					int random = Random.Range(0, 80);
					if (random == 0)
					{
						ChangeState(BotState.Idle);
					}
					if (random == 1)
					{
						ChangeState(BotState.Run);
					}
					if (random == 2)
					{
						ChangeState(BotState.Walk);
					}
				}
			
				if (gameObject.tag == "Animal")
				{
					currentDistance = Vector3.Distance(_playerTrf.position, this.transform.position);
					if (currentDistance > farDistance)
					{
						if (SpawnAnimalBot.Bots.Contains(this))
						{
							SpawnAnimalBot.Bots.Remove(this);
						}
						// Destroy takes effect at the end of the frame, so the rest of this Update
						// still runs.
						Destroy(gameObject);
					}

					// Chase branch. The bot turns to face the player on yaw only; with moveback it
					// faces away, but the backward translation in the movement block still carries
					// it toward the player.
					if (currentDistance < distToFollow   &&   isAggressive == BotAggressiveness.Aggressive   &&   currentDistanceFromSP < aggressiveDistanceFromSP)
					{
						_runSpeed = moveSpeed;
						transform.rotation = Quaternion.Euler(new Vector3(0f, _tq.eulerAngles.y, 0f));
						transform.rotation =  Quaternion.LookRotation(_playerTrf.position - transform.position, Vector3.up);
						_tq = transform.rotation;
						if (!moveback)
							transform.rotation = Quaternion.Euler(new Vector3(0f, _tq.eulerAngles.y, 0f));
						else
							transform.rotation = Quaternion.Euler(new Vector3(0f, _tq.eulerAngles.y + 180f, 0f));
						
						// Cooldown. attackTimer counts down only on frames spent in this branch,
						// and canAttack is restored once it reaches zero or below.
						if (!canAttack)
						{
							if (attackTimer <= 0f)
							{
								attackTimer = attackTime;
								canAttack = true;
							}
							else
							{
								attackTimer -= Time.deltaTime;
							}
						}
						else
						{
							//attackingPlace
							if (Vector3.Distance(_playerTrf.position, attackingPlace.transform.position) < distToAttack)
							{
								//attack

								gameController.playerData.ChangeHealth(-Random.Range(damage / 2, damage + 1));

								PlaySound(soundAttack);
								ChangeState(BotState.Attack);
								canAttack = false;
								attackTimer = attackTime;
							}
						}
						// The bot halts once inside three quarters of the attack range, so with
						// distToAttack 5 it stops at 3.75 units.
						if (currentDistance < distToAttack * 0.75f)
						{
							_runSpeed = 0f;
						}
						else
						{
							_runSpeed = moveSpeed;
						}
					}
					else if (currentDistance < distToFollow && isAggressive == BotAggressiveness.Calm)
					{
						// A calm bot turns its back on the player and moves away.
						transform.rotation = Quaternion.Euler(new Vector3(0f, _tq.eulerAngles.y, 0f));
						transform.rotation =  Quaternion.LookRotation(_playerTrf.position - transform.position, Vector3.up);
						_tq = transform.rotation;
						transform.rotation = Quaternion.Euler(new Vector3(0f, _tq.eulerAngles.y + 180f, 0f));
						_runSpeed = moveSpeed;
					}
					else
					{
						_runSpeed = moveSpeed;
					}
				}

				if (this.name == "BotFish")
				{
					currentDistance = Vector3.Distance(_playerTrf.position, this.transform.position);
					// Fish use a fixed despawn distance of 180 instead of farDistance.
					if (currentDistance > 180f)
					{
						if (SpawnAnimalBot.Bots.Contains(this))
						{
							SpawnAnimalBot.Bots.Remove(this);
						}
						Destroy(gameObject);
					}
					_runSpeed = moveSpeed;
				}
				

			}
			// bot is dead
			else
			{
				Death();
			}
		}
		else
		{
			DelayedDestroy();
		}
	}



	void PlaySound(AudioClip clip)
	{
		if (hasSound && clip != null)
		{
			// The clip is reassigned only when its name differs; Play restarts the sound either
			// way.
			if (sound.clip == null || sound.clip.name != clip.name)
			{
				sound.clip = clip;
			}
			sound.Play();
		}
	}

	void Death()
	{
		isAlive = false;
		this.state = BotState.Death;

		// Kills are counted per bot type, using the type's integer value as the index.
		gameController.playerData.counterKilled[(int)this.type]++;

		if (pickLootIntoInventory)
		{
			foreach (CraftingIngredient ci in this.lootTypes)
			{
				GameController.Instance.LootTheItem(ci.type, ci.count);
			}
		}
		else if (lootPrefab != null)
		{
			GameObject.Instantiate(lootPrefab, transform.position, transform.rotation);
		}

		if (type == BotType.Fish)
		{
			if (SpawnAnimalBot.Bots.Contains(this))
			{
				SpawnAnimalBot.Bots.Remove(this);
			}
			Destroy(gameObject);
		}
		else
		{
			// A kinematic body stops physics from moving the corpse while the death animation
			// plays; Update then calls DelayedDestroy because isAlive is now false.
			GetComponent<Rigidbody>().isKinematic = true;
			_animator.SetInteger("State", (int)state);

			PlaySound(soundDeath);
		}
	}

	public void GetHit(int dmg)
	{
		healthCurrent -= dmg;
		// Clamping keeps health between 0 and healthMax, so a negative dmg heals but never beyond
		// the maximum.
		healthCurrent = Mathf.Clamp(healthCurrent, 0, healthMax);
		PlaySound(soundGetHit);
	}

	void DelayedDestroy()
	{
		_deadTimer -= Time.deltaTime;
		if (_deadTimer < 0f)
		{
			if (SpawnAnimalBot.Bots.Contains(this))
			{
				SpawnAnimalBot.Bots.Remove(this);
			}
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter(Collider col)
	{
		// Touching a border flips the bot's yaw by 180 degrees so it heads back the way it came.
		if (col.tag == "botBorder")
		{
			_tq = transform.rotation;
			transform.rotation = Quaternion.Euler(new Vector3(0,_tq.eulerAngles.y + 180f, 0));
		}
	}
	public void SetActive(bool on)
	{
		// Passing false sends the bot down the DelayedDestroy path on the next Play-state frame.
		isAlive = on;
	}

	AudioSource sound;
	[DoNotSerialize]
	public AudioClip soundAttack;
	[DoNotSerialize]
	public AudioClip soundGetHit;
	[DoNotSerialize]
	public AudioClip soundDeath;
	[DoNotSerialize]
	public bool hasSound = false;

	public SpawnAnimalBot parentSpawnPoint;
	[DoNotSerialize]
	public float currentDistance;
	[DoNotSerialize]
	public float currentDistanceFromSP;
	[DoNotSerialize]
	public float aggressiveDistanceFromSP = 70f;
}
