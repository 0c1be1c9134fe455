/*
 * Plays a frame-based sprite animation: each update adds elapsed time, steps currentFrame one
 * frame forward or back once a frame's duration has passed, applies the wrap mode at either end,
 * and has the subclass draw the frame through UpdateSprite. Subclasses supply the frame count and
 * the drawing, while Play, Stop, Pause and Continue drive the shared play flag.
 */
using UnityEngine;

[AddComponentMenu("")]
[ExecuteInEditMode]
public abstract class UIAbstractAnimatedSprite : UISprite
{
	public enum Direction
	{
		Forward,
		Reverse
	}

	[SerializeField]
	protected float fps = 30f;
	public bool autoStart = true;

	protected float time;
	protected float invertedFrameRate;
	protected int currentFrame;
	protected int currentIteration;
	public Direction direction;
	/// <summary>
	/// Direction captured in Awake; OnDisable restores it because PingPong flips direction while
	/// playing.
	/// </summary>
	protected Direction initialDirection;
	public WrapMode wrapeMode = WrapMode.Loop;
	protected bool play = true;

	public bool ignoreTimeScale;

	public abstract int NumTotalFrames { get; }

	#region Properties
	public float Length
	{
		get { return 1f / fps; }
	}

	private int FirstFrame
	{
		get { return direction == UIAbstractAnimatedSprite.Direction.Reverse ? NumTotalFrames - 1 : 0; }
	}

	private int LastFrame
	{
		get { return direction == UIAbstractAnimatedSprite.Direction.Forward ? NumTotalFrames - 1 : 0; }
	}

	public float FPS
	{
		get { return fps; }
		set
		{
			fps = value;
			invertedFrameRate = 1f / fps;
		}
	}
	#endregion

	#region Initialization
	protected override void Awake()
	{
		base.Awake();

		this.initialDirection = this.direction;

		invertedFrameRate = 1f / fps;
		// FirstFrame reads NumTotalFrames, so a subclass must have its frame count ready before
		// this base Awake runs.
		currentFrame = FirstFrame;
		time = 0f;
		play = autoStart;
		UpdateSprite();
	}
	#endregion

	#region Methods
	protected override void OnDisable()
	{
		base.OnDisable();

		this.direction = this.initialDirection;
		this.currentFrame = FirstFrame;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}


	protected override void OnUpdate()
	{
		base.OnUpdate();

		if (play)
		{
			this.time += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;

			// The timer resets to zero instead of subtracting, so at most one frame advances per
			// update; at 30 fps (about 0.033 s) with 60 Hz updates the frame moves every second
			// update.
			if (time >= this.invertedFrameRate)
			{
				this.time = 0;
				this.currentFrame += this.direction == Direction.Forward ? 1 : -1;

				if ((this.currentFrame > this.NumTotalFrames - 1) || (this.currentFrame < 0))
				{
					// Example with 4 frames going forward: frame 3 becomes 4, past the end; Loop
					// returns to 0, Once returns to 0 and stops, and ClampForever stays on 3 and
					// stops.
					switch (this.wrapeMode)
					{
						case WrapMode.Loop:
							{
								this.currentFrame = this.FirstFrame;
							}
							break;

						case WrapMode.Once:
							{
								this.currentFrame = this.FirstFrame;
								this.play = false;
							}
							break;

						case WrapMode.ClampForever:
							{
								this.currentFrame = this.LastFrame;
								this.play = false;
							}
							break;

						// The first wrap keeps the end frame and turns around; the second wrap, at
						// the other end, turns again and stops, giving one pass each way until
						// Play resets currentIteration.
						case WrapMode.PingPong:
							{
								this.currentFrame = this.LastFrame;
								this.currentIteration++;

								if (this.currentIteration <= 1)
								{
									this.direction = this.direction == Direction.Forward ? Direction.Reverse : Direction.Forward;
								}
								else
								{
									this.direction = this.direction == Direction.Forward ? Direction.Reverse : Direction.Forward;
									this.play = false;
								}
							}
							break;

						default:
							{
								this.currentFrame = this.FirstFrame;
								this.play = false;
							}
							break;
					}
				}

				UpdateSprite();
			}
		}
	}

	protected override void OnStart()
	{
		base.OnStart();
		OnEnable();
	}

	#region Play & Stop
	public virtual void Play()
	{
		this.currentIteration = 0;
		this.currentFrame = FirstFrame;
		this.play = true;
	}

	public virtual void Stop()
	{
		this.currentFrame = FirstFrame;
		UpdateSprite();
		play = false;
	}

	public void Pause()
	{
		play = false;
	}

	public void Continue()
	{
		play = true;
	} 
	#endregion

	protected abstract void UpdateSprite();
	#endregion
}
