/*
 * Animation framework running on unscaled time. Update waits out Delay, then advances a timer up
 * to CurrentDuration, calling UpdateAnimation each frame and once more at the clamped end before
 * looping or stopping. UIAnimation takes its settings from inspector fields and can start and stop
 * with enable and disable. UIAnimationTransition keeps separate in and out settings, picked by the
 * last PlayIn or PlayOut call.
 */
using UnityEngine;

public abstract class UIAnimationAbstract : MonoBehaviour
{
    protected bool _isPlaying;
    public bool IsPlaying
    {
        get { return _isPlaying; }
    }

    protected float _runningTimer;
    private bool _isInit = false;
    protected float _delayTimer = 0;

    #region Mono Methods

    void Update()
    {
        if (!_isPlaying)
        {
            return;
        }

		// Unscaled time keeps animations running while Time.timeScale is 0; the frame that
		// finishes the delay does not also advance the running timer.
		if( _delayTimer < Delay )
		{
			_delayTimer += Time.unscaledDeltaTime;
		}	
		else
		{	
       		_runningTimer += Time.unscaledDeltaTime;
		}

        // Example: with a duration of 1, a timer at 1.02 is clamped to 1 and the final pose is
        // drawn, then the timer resets to 0 when looping or playback stops.
        if (_runningTimer > CurrentDuration)
        {
            _runningTimer = CurrentDuration;
            UpdateAnimation();

            if (IsLooping)
            {
                _runningTimer = 0;
            }
            else
            {
                _isPlaying = false;
            }
        }
        else
        {
            UpdateAnimation();
        }
    }

    #endregion

    #region Virtual Methods

	public virtual float CurrentDuration{ get { return 0; } }
	
	public virtual float Delay{ get { return 0; } }
	
	public virtual bool IsLooping{ get { return false; } }	

    public virtual void Init() { }
    public virtual void OnStart() { }

    protected void StartAnimation()
    {
        _runningTimer = 0;
        _delayTimer = 0;
        _isPlaying = true;

        // Init runs only on the first start; OnStart runs on every start.
        if (!_isInit)
        {
            _isInit = true;
            Init();
        }

        OnStart();

        UpdateAnimation();
    }

    protected abstract void UpdateAnimation();



    public virtual void Play()
    {
        StartAnimation();
    }

    public virtual void Stop()
    {
        _isPlaying = false;
    }

    #endregion
}

public abstract class UIAnimation : UIAnimationAbstract
{
	public float Duration = 1;
	public float StartDelay;
	public bool Loop;
	public bool StartOnEnable;
	public bool StopOnDisable = true;
	
	public override float CurrentDuration{ get { return Duration; } }
	
	public override float Delay{ get { return StartDelay; } }
	
	public override bool IsLooping{ get { return Loop; } }	
	
	public float AnimationProgress { get { return _runningTimer / CurrentDuration; } }

    #region Mono Methods

    void OnEnable()
    {
		if( StartOnEnable )
		{
			Play();
		}
    }

	void OnDisable()
	{
		if( StopOnDisable )
		{
			Stop();
		}
	}

	#endregion
}

public abstract class UIAnimationTransition : UIAnimationAbstract
{
    public float DurationIn = 1;
    public float DurationOut = 1;

    public float StartDelayIn;
    public float StartDelayOut;

    public UIAnimationEasing.EaseType EaseTypeIn;
    public UIAnimationEasing.EaseType EaseTypeOut;

    private bool _isIn;

	public override float CurrentDuration{ get { return _isIn ? DurationIn : DurationOut; } }
	
	public UIAnimationEasing.EaseType CurrentEaseType{ get { return _isIn ? EaseTypeIn : EaseTypeOut; } }

    public override float Delay { get { return _isIn ? StartDelayIn : StartDelayOut; } }

	public float AnimationProgress
	{
		get
		{
			// A CurrentDuration of 0 makes this division give NaN or infinity.
			float progress = _runningTimer / CurrentDuration;
			if (!_isIn)
			{
				// Going out, progress falls from 1 to 0, so the out eased value runs from the end
				// pose back to the start pose.
				progress = 1 - progress;
			}
			
			return UIAnimationEasing.CalculateEasing(CurrentEaseType, 0, 1, progress);
		}
	}

    public override void Play()
    {
        PlayIn();
    }

	public void PlayIn()
	{
        _isIn = true;
		StartAnimation();
	}

    public void PlayOut()
    {
        _isIn = false;
        StartAnimation();
    }
}
