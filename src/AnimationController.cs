/*
 * Plays the clips listed in animationOrder in a loop, repeating clip i animPlayNum[i] times before
 * moving on. It advances clip time by hand from RealTime.deltaTime and samples the pose each
 * frame. Stepping runs only while the renderer is visible. AnimationEnd chains a separate cycle of
 * cross-fades keyed by CharacterState.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
    public string[] animationOrder;
	public int[] animPlayNum;
	
	int animCurIdx;
	int animPlayCount;

    Animation mAnimation;

    void Awake()
    {
        mAnimation = animation;
    }

    void Start()
    {
        if (animationOrder.Length < 1)
        {
            // An empty order leaves nothing to cycle, so Update is switched off.
            enabled = false;
            return;
        }
		
		MyDebug.Assert(animPlayNum.Length == animationOrder.Length);
		
        mAnimation = animation;
        // With the component disabled, clips advance only through Update's time steps and Sample,
        // not on their own.
        mAnimation.enabled = false;

        mAnimation.Play(animationOrder[0]);
    }

    // Update is called once per frame
    void Update()
    {
        float delta = RealTime.deltaTime;
        if (delta == 0f) return;

        bool progress = false;

        foreach (AnimationState state in mAnimation)
        {
            if (!mAnimation.IsPlaying(state.name)) continue;

            float speed = state.speed * delta;

            state.time += speed;

            // A negative speed plays backwards, so the clip ends at time 0 instead of at its
            // length.
            if (speed < 0f)
            {
                if (state.time > 0f)
                {
                    progress = true;
                }
                else
                {
                    state.time = 0f;
                }
            }
            else
            {
                if (state.time < state.length)
                {
                    progress = true;
                }
                else
                {
                    state.time = state.length;
                }
            }
        }

        mAnimation.Sample();

		// A clip still short of its end means the current pass is not finished yet.
		if (progress) return;
		
		animPlayCount += 1;
		if(animPlayCount >= animPlayNum[animCurIdx])
		{
			
			animPlayCount = 0;
			
			// With three clips, index 2 wraps back to 0.
			animCurIdx = ((animCurIdx+1) % animationOrder.Length);
			
			mAnimation.Rewind(animationOrder[animCurIdx]);
			mAnimation.Play(animationOrder[animCurIdx]);	
			
		} else {
			
			// Repeats the same clip from the start until its play count is reached.
			mAnimation.Rewind(animationOrder[animCurIdx]);
			mAnimation.Play(animationOrder[animCurIdx]);
			
		}
		
    }
	
    public void OnBecameVisible() {
		enabled = true;
	}
	
	public void OnBecameInvisible() {
		enabled = false;
	}
	
	string helloAnimName = "huishou";
	string MJAnimName = "zhongxinzhuanyi";
	string standAnimName = "shuaiqizhanli";
		
	/// <summary>
	/// Each finished state cross-fades into the next clip, so the cycle runs Stand to MJ, MJ to
	/// Hello, and Hello back to Stand; any other value does nothing.
	/// </summary>
	public void AnimationEnd(int type)
	{
		CharacterState st = (CharacterState)type;
		switch (st)
		{
			case CharacterState.Hello: {
				mAnimation.CrossFade(standAnimName);
				break;	
				}
			case CharacterState.MJ: {
				mAnimation.CrossFade(helloAnimName);
				break;	
				}
			case CharacterState.Stand: {
				mAnimation.CrossFade(MJAnimName);
				break;	
				}
		}
	}
	
	bool hello = true;
}
