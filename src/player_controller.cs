/*
 * Moves the player ball each frame from a horizontal speed plus falling, dash, pickup and vent
 * adjustments, then publishes position, floor and movement totals through static fields. Input and
 * pickups arrive through handlers subscribed on the events hub in OnEnable and removed in
 * OnDisable; they only set timers, targets and directions that Update consumes. Update runs a
 * fixed chain: wall raycast, horizontal speed, ground check and falling, speed boosts, dash, wall
 * stopping, gravity pickup, then vents, before translating the transform. Raycasts store the last
 * hit platform and wall, which landing, dash checks and wall distance read later in the same or a
 * later frame.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Rendering;

public class player_controller : MonoBehaviour {

    public delegate void JumpEvent();

    /// <summary>
    /// Raised only when a player-requested dash starts; hyperjump dashes do not raise it.
    /// </summary>
    public event JumpEvent PlayerJumped;

    #region static properties

    /// <summary>
    /// Static snapshots reset in OnEnable and refreshed each Update, so other scripts can read
    /// player state without a reference.
    /// </summary>
    public static Vector3 PlayerPosition;
    public static Vector3 PlayerPositionAdjusted;
    public static Vector3 DefaultPlayerOffset = new Vector3(0.0f,0.25f,0.0f);
    public static Transform PlayerTransform;
    public static Vector3 PlayerCumulativeMovement;
    public static float RollDuration;
    public static int NumberOfDashes;
    public static int CurrentPlayerFloor;
    /// <summary>
    /// Update does nothing while this is true; this class only reads it.
    /// </summary>
    public static bool IsDead;
    #endregion
    #region properties

    /// <summary>
    /// Instance copy of CurrentPlayerFloor, set at the end of each Update.
    /// </summary>
    public int CurrentFloor;
    private float lastDir;
    public float AscentSpeed = 5f;
    public float StartMinSpeed;
    public float StartMaxSpeed;
    /// <summary>
    /// StartMaxSpeed and StartMinSpeed scaled by the profile's speed multiplier in Start.
    /// </summary>
    private float _currentMaxSpeed;
    private float _currentMinSpeed;
    public float AccelerationFloat;
    public float MinFallSpeed;
    public float MaxFallSpeed;
    /// <summary>
    /// Seconds of updraft ascent left; counted down in ApplyVentModifiers.
    /// </summary>
    private float _ascentTimer;
    /// <summary>
    /// Factor applied to downward speed while _gravitymultipliertimer is positive.
    /// </summary>
    private float _gravitymultiplier;
    public float AccelerationModifier;
    public float AccelerationModifierDefault = 1f;
    public float AccelerationModifierChange = 0.5f;
    public float AccelerationChangeTime = 5f;
    /// <summary>
    /// Seconds left during which horizontal speed is scaled by AccelerationModifier.
    /// </summary>
    public float _accelerationChangeTimer;
    public float WallBounceDistance;
    public float AssBumpDistance = 0.5f;
    /// <summary>
    /// Signed speed, eased toward _currentTargetSpeed in FigureOutNewSpeed.
    /// </summary>
    public float _currentHorizontalSpeed;
    private float _currentTargetSpeed;
    /// <summary>
    /// Zero means not falling; the first airborne frame replaces it with -MinFallSpeed and landing
    /// resets it.
    /// </summary>
    private float _lastVerticalSpeed;
    public float AirTimeMultiplier = 0.8f;
    public float GroundedDistance = 0.1f;
    public bool isGrounded;
    /// <summary>
    /// Offsets of the three downward ground rays; UpdateGroundStatus reads indices 0 to 2, so at
    /// least three entries are needed.
    /// </summary>
    public Vector3[] RaycastPlacements;

    /// <summary>
    /// Set by downward raycasts that hit a plarform_base; SphereLanded reads its impact point and
    /// platform.
    /// </summary>
    private PlayerPlatformCollision _lastHitPlatform;
    /// <summary>
    /// Cleared at the start of every wall cast, so it is non-null only when this frame's forward
    /// ray hit a wall_base.
    /// </summary>
    private PlayerWallCollision _lastDetectedWall;

    public float DashSpeed = 4f;
    public float DashHeightMultiplier = 2f;
    public float _currentDashSpeed;
    public float _currentDashHeightMultiplier;

    public float DashDuration;
    public float DashCoolDownEndless = 3f;

    public float _currentDashDuration;
    public bool WasGroundedSinceLastDash;
    
    public float DashCooldown;
    /// <summary>
    /// Effective cooldown chosen in Start by game mode; StartDash copies it into
    /// _dashCoolDownTimer.
    /// </summary>
    public float _dashCooldown;

    /// <summary>
    /// Read from the profile on each enable and passed to CanSmashWall when a dash meets a wall.
    /// </summary>
    private int _dashPower;
    private float _dashTimer;
    private float _dashCoolDownTimer;

    private Renderer _dashDisplay;
    //flags for wall collisions
    private bool _collisionDetected;
    private bool _lastCollisionWasUnbreakable;
    /// <summary>
    /// Turn direction: -1, 0 or 1, set only through SetMotionDirection.
    /// </summary>
    private int _motionDirection;
    /// <summary>
    /// Nonzero during a hyperjump and then overrides _motionDirection in ReturnCurrentDirection.
    /// </summary>
    private int _forceMotionDirection;
    private int _motionAfterBeingForced;
    /// <summary>
    /// Signed vent strength; 0 means no vent effect.
    /// </summary>
    private float _ventModifier;
    private int floormask;

    public bool _isHyperjumping;

    /// <summary>
    /// Stacks: each gravity pickup adds its duration here.
    /// </summary>
    public float _gravitymultipliertimer { get; private set; }

    //throttlers
    public float JumpThrottle = 0.15f;
    /// <summary>
    /// Counts down in Update; dash requests are ignored while it is positive.
    /// </summary>
    private float _jumpThrottler;
    public float TurnThrottle = 0.2f;
    private float _turnThrottler;
    #endregion

    #region mono
    void OnEnable()
    {
        floormask = 256;
        // Cast to int, so any fractional part of the multiplier is dropped.
        _dashPower = (int)profile_manager.PlayerProfile.Stats.RequestMultiplier(UpgradeProperties.dash_power);
        PlayerTransform = transform;
        PlayerPosition = PlayerTransform.position;
        PlayerPositionAdjusted = PlayerPosition + DefaultPlayerOffset;
        CurrentPlayerFloor = MasterUtilities.PositionToFloor(PlayerPosition);
        PlayerCumulativeMovement = Vector3.zero;
        RollDuration = 0f;
        NumberOfDashes = 0;
        // Movement state starts from zero on every enable, before any event can change it.
        ResetMovement();
        events.OnPlayerChangingDirection += EventsOnOnPlayerChangingDirection;
        events.OnPlayerHittingSpeedDown += EventsOnOnPlayerHittingSpeedDown;
        events.OnPlayerHittingSpeedUp += EventsOnOnPlayerHittingSpeedUp;
        events.OnPlayerRequestingDash += EventsOnOnPlayerRequestingDash;
        events.OnPlayerDying += EventsOnOnPlayerDying;
        events.OnPlayerEnteringUpdraft += EventsOnOnPlayerEnteringUpdraft;
        events.OnPlayerHittingGravityReduction += EventsOnOnPlayerHittingGravityReduction;
        events.OnPlayerHittingHyperjump += EventsOnOnPlayerHittingHyperjump;
        events.OnEnteringHorizontalVent += EventsOnOnEnteringHorizontalVent;
    }

    private void EventsOnOnEnteringHorizontalVent(float direction)
    {
        // Kept until another vent event changes it; ApplyVentModifiers compares its ceiling with
        // the current direction.
        _ventModifier = direction;
    }

    private void EventsOnOnPlayerHittingHyperjump(float width)
    {
        // The sign of width forces the dash direction and its size sets the dash speed.
        StartDash(width);
    }

    private void EventsOnOnPlayerHittingGravityReduction(float duration, float reduction)
    {
        // Durations add up but the reduction replaces the previous one, e.g. two 3 second pickups
        // give 6 seconds at the latest factor.
        _gravitymultipliertimer += duration;
        _gravitymultiplier = reduction;
        events.RequestTopNotification("ANTI-GRAVITY BOOST");
    }

    private void EventsOnOnPlayerEnteringUpdraft(float height)
    {
        // Ascent runs at 1.5 times AscentSpeed, so height 5 with AscentSpeed 5 gives 1 second
        // covering 7.5 units.
        _ascentTimer = height/AscentSpeed;
    }
    private void EventsOnOnPlayerDying()
    {
        // Dash reset also sets the turn direction to 0, and movement reset clears speeds and
        // boosts.
        ResetDash();
        ResetMovement();
    }

    private void EventsOnOnPlayerRequestingDash()
    {
        // Blocks a second dash within JumpThrottle seconds of the last accepted one.
        if (_jumpThrottler>0)
        { return;}
        if (CanDash())
        {
            _jumpThrottler = JumpThrottle;
            if (PlayerJumped!=null)
            {
                PlayerJumped();
            }
            StartDash();
            NumberOfDashes++;
            CheckDashAchievement(NumberOfDashes);
        }
        
    }

    private void CheckDashAchievement(int dashes)
    {
        
        // Thresholds are strict, so the first unlock fires on the 51st dash, and higher counts
        // call every lower unlock again.
        if (dashes>50)
        {
            MasterUtilities.UnlockAchievement("bunny_small");
        }
        if (dashes > 100)
        {
            MasterUtilities.UnlockAchievement("bunny_medium");
        }
        if (dashes>200)
        {
            MasterUtilities.UnlockAchievement("bunny_large");
        }
    }

    private void EventsOnOnPlayerHittingSpeedUp()
    {
        IncreaseSpeed();
        events.RequestTopNotification("SPEED UP!");
    }

    private void EventsOnOnPlayerHittingSpeedDown()
    {
        DecreaseSpeed();
        events.RequestTopNotification("SPEED DOWN!");

    }

    private void EventsOnOnPlayerChangingDirection(float horizontalDirection)
    {
        // Turns are ignored while paused or within TurnThrottle seconds of the last accepted turn.
        if (StateManager.CurrentlyPaused) {return;}
        
        if (_turnThrottler>0)
        { return;}
        
        // Only a change to a new direction turns the ball; repeating the current direction does
        // nothing.
        if (horizontalDirection > 0f && ReturnCurrentDirection() != 1)
        {
            _turnThrottler = TurnThrottle;
            ChangeBallDirection(1);
        }
        if (horizontalDirection < 0f && ReturnCurrentDirection() != -1)
        {
            _turnThrottler = TurnThrottle;
            ChangeBallDirection(-1);
        }
    }

    private void ChangeBallDirection(int NewDirection)
    {
        if (_dashTimer>0)//turning while dashing cancels the dash
        {
            // ResetDash also sets the direction to 0, which the next line overwrites.
            ResetDash();
        }
        SetMotionDirection(NewDirection);
        // From a standstill the speed jumps to min speed in the new direction so the ball moves at
        // once; otherwise FigureOutNewSpeed eases it toward this target.
        _currentTargetSpeed = _currentMaxSpeed * ReturnCurrentDirection();
        if (_currentHorizontalSpeed == 0)
            _currentHorizontalSpeed = _currentMinSpeed * ReturnCurrentDirection();
        events.RequestOneShotSFX(OneShotSFX.PlayerTurnAround, transform.position);
    }

    void OnDisable()
    {
        // Leaves the dash display visible once this component stops updating it.
        if (_dashDisplay != null && !_dashDisplay.enabled)
        {
            _dashDisplay.enabled = true;
        }

        events.OnPlayerChangingDirection -= EventsOnOnPlayerChangingDirection;
        events.OnPlayerHittingSpeedDown -= EventsOnOnPlayerHittingSpeedDown;
        events.OnPlayerHittingSpeedUp -= EventsOnOnPlayerHittingSpeedUp;
        events.OnPlayerRequestingDash -= EventsOnOnPlayerRequestingDash;
        events.OnPlayerDying -= EventsOnOnPlayerDying;
        events.OnPlayerEnteringUpdraft -= EventsOnOnPlayerEnteringUpdraft;
        events.OnPlayerHittingGravityReduction -= EventsOnOnPlayerHittingGravityReduction;
        events.OnPlayerHittingHyperjump -= EventsOnOnPlayerHittingHyperjump;
        events.OnEnteringHorizontalVent -= EventsOnOnEnteringHorizontalVent;
    }

    /// <summary>
    /// Snaps a slow reversing speed to min speed, eases toward the target, then applies back-bump
    /// and wall rules. Example: min 2, target +6, speed -1.5; -1.5 is above -1.8, so speed becomes
    /// +2 and then lerps toward 6 by deltaTime times AccelerationFloat.
    /// </summary>
    float FigureOutNewSpeed(float currentTargetSpeed)
    {
        if (currentTargetSpeed > 0 && _currentHorizontalSpeed < 0 && _currentHorizontalSpeed > -_currentMinSpeed*.9f)
        {
            
            _currentHorizontalSpeed = _currentMinSpeed;
        }
        if (currentTargetSpeed < 0 && _currentHorizontalSpeed > 0 && _currentHorizontalSpeed < _currentMinSpeed * .9f)
        {
            
            _currentHorizontalSpeed = -_currentMinSpeed;
        }
        _currentHorizontalSpeed = Mathf.Lerp(_currentHorizontalSpeed, currentTargetSpeed,
            Time.deltaTime * AccelerationFloat);
        //check for speedup assbump
        if (DetectAssCollision() && Mathf.Sign(_currentHorizontalSpeed)!=Mathf.Sign(ReturnCurrentDirection()))
        {
            _currentHorizontalSpeed *= -1f;
        }
        if (_collisionDetected)
        {
            // The stored speed is zeroed too, so the ball starts from zero once the wall is gone.
            _currentHorizontalSpeed = 0;
        }
        return _currentHorizontalSpeed;
    }

    void Start()
    {
        _currentMaxSpeed = StartMaxSpeed*profile_manager.PlayerProfile.Stats.RequestMultiplier(UpgradeProperties.speed_multiplier);
        _currentMinSpeed = StartMinSpeed*profile_manager.PlayerProfile.Stats.RequestMultiplier(UpgradeProperties.speed_multiplier);
        // Requires an object tagged DashDisplay with a Renderer; otherwise this line throws.
        _dashDisplay = GameObject.FindGameObjectWithTag("DashDisplay").GetComponent<Renderer>();
        // Other game states keep _dashCooldown's serialized value.
        if (StateManager.CurrentGameState == GameStates.play_randomgame)
        {
            Debug.Log("preparing endless game. Dash cooldown before: " + _dashCooldown);
            _dashCooldown = DashCoolDownEndless;
            Debug.Log("preparing endless game. Dash cooldown after: " + _dashCooldown);

        }
        if (StateManager.CurrentGameState == GameStates.play_game)
        {
            _dashCooldown = DashCooldown * profile_manager.PlayerProfile.Stats.RequestMultiplier(UpgradeProperties.dash_timer_reduction_percentage);
        }
    }

    void Update()
    {
        if ((StateManager.CurrentGameState != GameStates.play_game && StateManager.CurrentGameState != GameStates.play_randomgame) || StateManager.CurrentlyPaused)
            return;
        if (IsDead) return;
        Vector3 currentVector = Vector3.zero;
        //collision checks
        DetectWallCollision();
        currentVector.x = FigureOutNewSpeed(_currentTargetSpeed);
        // Order matters: later steps can overwrite x, so a dash replaces the air-time scaling and
        // the vent step sees all earlier changes.
        currentVector = ApplyGravityStuff(currentVector);
        currentVector = ApplyAccelerationModifiers(currentVector);
        currentVector = ApplyDashModifiers(currentVector);
        if (_collisionDetected)
        {
            currentVector = ApplyCollisionModifiers(currentVector);
        }
        currentVector = ApplyGravityPickupModifier(currentVector);
        currentVector = ApplyVentModifiers(currentVector);
        //move the ball
        if (transform.position.y>1)
        {
            // Above y = 1 the ball is always pushed down at fall speed; Translate scales it by
            // deltaTime.
            currentVector.y = -MaxFallSpeed;
        }
        // Translate defaults to local space, so the vector is applied along the ball's own axes.
        transform.Translate(currentVector * Time.deltaTime);
        // Totals are absolute per-axis distances, so moving back and forth still adds up.
        PlayerCumulativeMovement.x += Mathf.Abs(currentVector.x*Time.deltaTime);
        PlayerCumulativeMovement.y += Mathf.Abs(currentVector.y*Time.deltaTime);
        RollDuration += Time.deltaTime;
        PlayerPosition = PlayerTransform.position;
        PlayerPositionAdjusted = PlayerPosition + DefaultPlayerOffset;
        CurrentPlayerFloor = MasterUtilities.PositionToFloor(PlayerPosition);
        CurrentFloor = CurrentPlayerFloor;
        _dashDisplay.enabled = CanDash();//dash thingy


        // Throttlers count down after movement and may go slightly negative.
        if (_turnThrottler > 0) { _turnThrottler -= Time.deltaTime;}
        if (_jumpThrottler > 0) { _jumpThrottler -= Time.deltaTime;}
    }

    /// <summary>
    /// Only downward speed is scaled, and the timer counts down only while positive.
    /// </summary>
    Vector3 ApplyGravityPickupModifier(Vector3 currentVector)
    {
        if (_gravitymultipliertimer>0)
        {
            _gravitymultipliertimer -= Time.deltaTime;
            if (currentVector.y<0)
            {
                currentVector.y *= _gravitymultiplier;
            }
            
        }
        return currentVector;
    }//used for gravitree

    private Vector3 ApplyVentModifiers(Vector3 currentVector)
    {
        // Updraft overrides both axes and marks the ball airborne, so landing fires again when
        // ground is next found.
        if (_ascentTimer>0)
        {
            _ascentTimer -= Time.deltaTime;
            currentVector.x = 0;
            currentVector.y = AscentSpeed*1.5f;
            isGrounded = false;
        }
        //horizontal vents
        if (_ventModifier!=0)
        {
            // Ceiling of the vent value against facing: 0.5 gives 1 and matches facing right, -1
            // matches facing left. A matching vent doubles x, another reverses it; against a wall
            // x first becomes StartMinSpeed.
            if (Mathf.CeilToInt(_ventModifier)==ReturnCurrentDirection())
                //if direction is the same as the horizontal vent
            {
                if (_collisionDetected)
                {
                    currentVector.x = StartMinSpeed;
                }
                currentVector.x *= 2;
            }
            else
            {
                if (_collisionDetected)
                {
                    currentVector.x = StartMinSpeed;
                }
                currentVector.x *= -1;
            }
        }
        
        return currentVector;
    }//used for vents

    Vector3 ApplyAccelerationModifiers(Vector3 currentVector)
    {
        if (_accelerationChangeTimer>0)
        {
            _accelerationChangeTimer -= Time.deltaTime;
            // Boost or slowdown from IncreaseSpeed or DecreaseSpeed, applied only to horizontal
            // speed.
            currentVector.x = currentVector.x * AccelerationModifier;
        }
        return currentVector;
    }//used for playtraps speedup

    /// <summary>
    /// Airborne frames set y by easing from the last fall speed toward -MaxFallSpeed with
    /// SmoothStep. Example: MinFallSpeed 2, MaxFallSpeed 10, t 0.1 eases to 0.028, giving about
    /// -2.22 on the first airborne frame.
    /// </summary>
    Vector3 ApplyGravityStuff(Vector3 currentVector)
    {
        bool _isCurrentlyGrounded = UpdateGroundStatus();//is on still on the ground?
        if (!_isCurrentlyGrounded)//if he is not on the ground
        {
            if (_lastVerticalSpeed==0)
            {
                _lastVerticalSpeed = -MinFallSpeed;
            }
            currentVector.y += Mathf.SmoothStep(_lastVerticalSpeed, -MaxFallSpeed, Time.deltaTime*AccelerationFloat);
            _lastVerticalSpeed = currentVector.y;
            
        }//is in the air and needs to decrease
        else if (!isGrounded)//is on the ground but this says different
        {
            _lastVerticalSpeed = 0f;
            SphereLanded();
        }        
        isGrounded = _isCurrentlyGrounded;
        // In the air horizontal speed is scaled by AirTimeMultiplier.
        currentVector.x = isGrounded ? currentVector.x : currentVector.x*AirTimeMultiplier;
        return currentVector;
    }

    /// <summary>
    /// While dashing, x is fixed at dash speed times direction, and in the first half y is replaced
    /// by the remaining fraction times the height multiplier. Example: duration 0.4, multiplier 2,
    /// timer 0.3 gives y 1.5; at 0.2 or below y keeps its earlier value.
    /// </summary>
    Vector3 ApplyDashModifiers(Vector3 currentVector)
    {
        //DASH STUFF ----

        if (_dashTimer > 0)
        {
            currentVector.x = _currentDashSpeed*ReturnCurrentDirection();
            if (_dashTimer > _currentDashDuration*.5f) //EVENTUALLY IS sets dashTimer to negative number and stops boost
            {
                currentVector.y = ((_dashTimer/_currentDashDuration)*_currentDashHeightMultiplier);
            }
            _dashTimer -= Time.deltaTime;
        }
        else if (_forceMotionDirection!=0)//resets hyperjump things
        {
            _forceMotionDirection = 0;
            if (_motionAfterBeingForced!=0)
            {
                ChangeBallDirection(_motionAfterBeingForced);
                _motionAfterBeingForced = 0;
            }
        }
        if (_dashCoolDownTimer>0)
        {
            _dashCoolDownTimer -= Time.deltaTime;
            // The notice fires only in endless mode on the frame the cooldown drops below zero.
            if (_dashCoolDownTimer<0 && StateManager.CurrentGameState == GameStates.play_randomgame)
            {
                events.RequestTopNotification("Dash Available!");
            }
            
            
        }
        else
        {
            // Once the cooldown is over the display is refreshed and the hyperjump flag cleared.
            _dashDisplay.enabled = CanDash();
            if (_isHyperjumping)
            {
                _isHyperjumping = false;
            }
        }

        // An unbreakable wall ahead stops horizontal motion even mid-dash.
        if (_collisionDetected && _lastDetectedWall._isUnbreakable)
        {
            currentVector.x = 0;
        }
        //DASH STUFF END ---
         
        
        
        return currentVector;
    } 

    Vector3 ApplyCollisionModifiers(Vector3 currentVector)
    {
        // Speed scales with distance to the wall, so the ball slows as it nears; it is 0 when the
        // forward cast point is within 0.1 of the hit.
        currentVector.x = currentVector.x*ReturnDistanceToCurrentWall();//we move the ball towards the wall
        return currentVector;
    }
    /// <summary>
    /// Endless mode needs only a finished cooldown and no pause; other modes also need a landing
    /// since the last dash and no unbreakable wall ahead.
    /// </summary>
    private bool CanDash()
    {
        if (StateManager.CurrentGameState == GameStates.play_randomgame)
        {
            return !(_dashCoolDownTimer > 0) && !StateManager.CurrentlyPaused;    
        }
        else
        {
            return !(_dashCoolDownTimer > 0) && WasGroundedSinceLastDash && !StateManager.CurrentlyPaused &&
           !(_collisionDetected && _lastDetectedWall._isUnbreakable);    
        }
    }

    private bool UpdateGroundStatus()
    {
        //cast 3 rays just to be save
        bool ret = true;
        // Airborne only if all three rays exceed GroundedDistance; a miss reports 500, so one
        // close hit counts as grounded.
        if (CastDown(transform.position + RaycastPlacements[0]) > GroundedDistance &&
            (CastDown(transform.position + RaycastPlacements[1]) > GroundedDistance) &&
            (CastDown(transform.position + RaycastPlacements[2]) > GroundedDistance))
        {
            ret = false;
        }
        return ret;

    }
    private bool DetectAssCollision()
    {
        var direction = new Vector3(-ReturnCurrentDirection(), 0, 0);
        var castpoint = ReturnBackwardsCastPoint();
        Debug.DrawLine(transform.position, castpoint, Color.blue);
        // Back ray from behind the ball, pointing opposite its facing; any collider within
        // AssBumpDistance counts.
        return Physics.Raycast(castpoint, direction, AssBumpDistance);
    }

    void DetectHorizontalVentCollision(Vector3 StartPoint, Vector3 Dir, float distance)
    {
        
        Dir = transform.TransformDirection(Dir);
        // Cleared before casting, so it stays 0 unless this ray hits a level_tile_ventleft.
        _ventModifier = 0;

        RaycastHit hit;
        if (Physics.Raycast(StartPoint, Dir, out hit, distance))
        {
            if (hit.transform.GetComponent<level_tile_ventleft>())
            {
                _ventModifier = hit.transform.GetComponent<level_tile_ventleft>().PlayerSpeedChange;
            }
        }

    }
    /// <summary>
    /// Killer walls report a death whether or not the ball stops. During a dash only break0 walls
    /// too strong for _dashPower or unbreakable walls stop it; without a dash any wall_base does.
    /// </summary>
    bool DetectWallCollision()
    {
        _collisionDetected = false;
        Vector3 currentDir = new Vector3(ReturnCurrentDirection(), 0, 0);
        var castpoint = ReturnForwardCastPoint();
        Debug.DrawLine(transform.position, castpoint, Color.red);
        if (ReturnCastDistanceWall(castpoint, currentDir, WallBounceDistance))
        {
            if (_lastDetectedWall.Wall.WallType == WallTypes.killer)
            {
                events.PlayerHitDeath(SourcesOfDeath.KillerWall);
            }
            if (_dashTimer>0)//if dash is still active
            {
                if (_lastDetectedWall.Wall.WallType == WallTypes.break0
                    && !_lastDetectedWall.Wall.CanSmashWall(_dashPower))
                {
                    _collisionDetected = true;//specific wall stops you
                }
                if (_lastDetectedWall.Wall.WallType == WallTypes.unbreakable)
                {
                    _collisionDetected = true;//boss level stops you always
                }
            }
            else//if dash not active collision always detected
            {
                _collisionDetected = true;
            }
        }
        return _collisionDetected;
    }

    void SphereLanded()
    { 
        // Snaps height to the last platform hit, so it relies on a ground ray having set
        // _lastHitPlatform.
        transform.position = new Vector3(transform.position.x, _lastHitPlatform.impact_point.y, transform.position.z);
        WasGroundedSinceLastDash = true;
        if (StateManager.CurrentGameState == GameStates.play_randomgame)
        {
            // In endless mode landing also ends the dash cooldown.
            _dashCoolDownTimer = 0;
        }
        events.RequestOneShotSFX(OneShotSFX.PlayerImpact, transform.position);
        events.PlayerLanded(_lastHitPlatform.platform);
    }//all stuff that happens when the ball changes from not grounded to grounded
    
    float ReturnCastDistance(Vector3 StartPoint, Vector3 Dir)
    {
        // 500 means nothing was hit within 3 units; only vertical casts record a platform.
        var ret = 500f;
        var worldDir = transform.TransformDirection(Dir);
        RaycastHit hit;
        if (Physics.Raycast(StartPoint, worldDir, out hit, 3f))
        {
            ret = hit.distance;
            if (Dir.y != 0)
            {
                if (hit.transform.GetComponent<plarform_base>())
                {
                    _lastHitPlatform = new PlayerPlatformCollision(hit);
                }
            }
        }

        return ret;
    }
    //casts a ray and returns the distance to the first collided object
    //if direction is vertical and object is a platform, set the point as last ground point

    float ReturnCastDistance(Vector3 StartPoint, Vector3 Dir, int mask)
    {
        var ret = 500f;
        var worldDir = transform.TransformDirection(Dir);
        RaycastHit hit;

        // Same as the overload above but only colliders in the mask are hit.
        if (Physics.Raycast(StartPoint, worldDir, out hit, 3f, mask))
        {
            ret = hit.distance;
            if (Dir.y != 0)
            {
                if (hit.transform.GetComponent<plarform_base>())
                {
                    _lastHitPlatform = new PlayerPlatformCollision(hit);
                }
            }
        }
        return ret;
    }

    bool ReturnCastDistanceWall(Vector3 StartPoint, Vector3 Dir, float distance)
    {
        Dir = transform.TransformDirection(Dir);
        _lastDetectedWall = null;
        RaycastHit hit;
        // Returns true only when the first collider within distance has a wall_base; other
        // colliders count as no wall.
        if (Physics.Raycast(StartPoint, Dir, out hit, distance))
        {
            if (hit.transform.GetComponent<wall_base>())
            {
                _lastDetectedWall = new PlayerWallCollision(hit);
            }
            Debug.DrawLine(StartPoint, hit.point);
        }
        if (_lastDetectedWall == null)
        {
            return false;
        }
        return true;
    }

    #region helper functions
    float CastDown(Vector3 StartPoint)
    {
        return ReturnCastDistance(StartPoint, Vector3.down, floormask);
    }//simpler way to cast a ray down
    #endregion
    #endregion

    #region action functions
    /// <summary>
    /// With default 1 and change 0.5 this gives 1.5 for AccelerationChangeTime seconds;
    /// DecreaseSpeed gives 0.5 for half that time.
    /// </summary>
    public void IncreaseSpeed()
    {
        AccelerationModifier = AccelerationModifierDefault + AccelerationModifierChange;
        _accelerationChangeTimer = AccelerationChangeTime;
    }
    public void DecreaseSpeed()
    {
        AccelerationModifier = AccelerationModifierDefault - AccelerationModifierChange;
        _accelerationChangeTimer = AccelerationChangeTime*0.5f;
    }
    void StartDash()
    {
        _currentDashSpeed = DashSpeed;
        _dashTimer = DashDuration;
        _currentDashDuration = _dashTimer;
        _currentDashHeightMultiplier = DashHeightMultiplier;
        // The cooldown starts with the dash, and a landing is needed before the next dash outside
        // endless mode.
        _dashCoolDownTimer = _dashCooldown;
        events.RequestOneShotSFX(OneShotSFX.DashBoost, transform.position);
        WasGroundedSinceLastDash = false;
        //dash power is done at wall collision
    }
    void StartDash(float customlength)
    {
        _forceMotionDirection = (int)Mathf.Sign(customlength);
        customlength *= 2;
        // Evaluated left to right this is the absolute doubled width, e.g. width -3 forces
        // direction -1 at speed 6.
        _currentDashSpeed = (Mathf.Abs(customlength)/DashSpeed*DashSpeed);
        _dashTimer = DashDuration;
        _currentDashDuration = _dashTimer;
        _currentDashHeightMultiplier = DashHeightMultiplier;
        // Cooldown equals the dash duration; unlike StartDash this plays no sound and leaves
        // WasGroundedSinceLastDash unchanged.
        _dashCoolDownTimer = _dashTimer;
        _isHyperjumping = true;
    }
    void ResetDash()
    {
        _dashTimer = 0f;
        _dashCoolDownTimer = 0f;
        _currentDashDuration = 0f;
        // Leaves ReturnCurrentDirection at 0 unless a forced direction is still set.
        SetMotionDirection(0);
    }
    void ResetMovement()
    {
        _currentHorizontalSpeed = 0;
        _lastVerticalSpeed = 0;
        _currentTargetSpeed = 0;
        // Allows an immediate dash after reset outside endless mode.
        AccelerationModifier = AccelerationModifierDefault;
        _accelerationChangeTimer = 0;
        WasGroundedSinceLastDash = true;
        
    }
    #region Helper Functions
    Vector3 ReturnForwardCastPoint()
    {
        Vector3 temp = transform.position;
        temp.y += 0.25f;
        // Cast points sit 0.25 above the ball, 0.1 ahead or 0.35 behind along the current
        // direction; with direction 0 both are at its centre.
        temp.x += 0.1f*ReturnCurrentDirection();
        return temp;
    }
    Vector3 ReturnBackwardsCastPoint()
    {
        Vector3 temp = transform.position;
        temp.y += 0.25f;
        temp.x += 0.35f * ReturnCurrentDirection()*-1f;
        return temp;
    } 
    #endregion
    #endregion

    #region Return functions 
    public float ReturnDistanceToCurrentWall()
    {
        // Needs a non-null _lastDetectedWall, which Update guarantees by calling this only after a
        // collision.
        return (Mathf.Abs(ReturnForwardCastPoint().x - _lastDetectedWall.impact_point.x)<0.1)?0f:Mathf.Abs(transform.position.x - _lastDetectedWall.impact_point.x);
    }

    public float ReturnCurrentTargetSpeed()
    {
        return _currentTargetSpeed;
    }
    public int ReturnCurrentDirection()
    {
        // A hyperjump direction takes precedence over the player's turn direction.
        if (_forceMotionDirection!=0)
        {
            return _forceMotionDirection;
        } 
        return _motionDirection;
    }

    void SetMotionDirection(int newD)
    {
        _motionDirection = newD;
    }
    #endregion
    public class Jumped
    {
        public Jumped()
        {
        }
    }

}

public class PlayerPlatformCollision
{
    public plarform_base platform;
    public Vector3 impact_point;

    public PlayerPlatformCollision(plarform_base plat, Vector3 pos)
    {
        platform = plat;
        impact_point = pos;
    }

    public PlayerPlatformCollision(RaycastHit hit)
    {
        // Takes the platform component from the hit transform and the exact hit point.
        platform = hit.transform.GetComponent<plarform_base>();
        impact_point = hit.point;
    }

}
public class PlayerWallCollision
{
    public wall_base Wall;
    public Vector3 impact_point;
    public bool _isUnbreakable;
    public PlayerWallCollision(wall_base wall, Vector3 pos)
    {
        Wall = wall;
        impact_point = pos;
    }
    public PlayerWallCollision(RaycastHit hit)
    {
        Wall = hit.transform.GetComponent<wall_base>();
        impact_point = hit.point;
        // Set only by this constructor; the other constructor leaves it false.
        this._isUnbreakable = (Wall.WallType == WallTypes.unbreakable && Wall.name != "Cube");
    }
}
