using System;
using UnityEngine;

public class SpinWheel : MonoBehaviour
{
    [HideInInspector]
    public bool bIsSpinning { get { return spin; } }
	private int[] probabilities;
	public GameObject spinDisc;
	public float spinDuration = 5;
	public AnimationCurve rotCurve;
	public int spinRotation = 5;
	public int spinWheelSlots = 10;
	private bool spin = false;
	private Quaternion rotation;
	private float rotZ;
	private float angularTarget;
	private float curveTargetPoint;
	private float timer;
	private int degreesPerSlot;
	private int CURVE_END;

	public Animator animator;
	public static Action<int> OnSpinOver;

	/// <summary>
	/// Integer division: 10 slots give 36 and 5 turns give 1800. 7 slots would give 51 and leave 3
	/// degrees over, and 0 slots throws.
	/// </summary>
	void Start ()
	{
		/**
		 * Spin Wheel has 10 slots in total
		 * So 360/10 = 36 is the amount we need to rotate disc to result in one of the rewards
		 * This is a const
		 */
		degreesPerSlot = (360 / spinWheelSlots);

		/**
		 * (360*5) -> 5/1 rotations
		 */
		CURVE_END = (360 * spinRotation);
	}

    // The algorithm is explained with an example set of probabilities

	private int probabilitySum ; // 1 + 2 + 3 + 4 -> 10
	private int pickedValue;     // Random value from 0 to 10 
	private int rewardResult;    // Final result value that will determine the reward
	
	private int maxAllowedSpinPerSession;
	private int rewardIndex; 
	private int baseProbability;

	void Update ()
	{
		if (spin)
		{
			animator.SetBool("Spin", true);

			timer += (Time.deltaTime / spinDuration);
			rotZ = -rotCurve.Evaluate (timer);
			rotation = Quaternion.Euler (0, 0, rotZ);
			spinDisc.transform.rotation = rotation;

			if (timer >= 1)
			{
			    animator.SetBool("Spin", false);

			    spin = false;

                // Static event, so every listener hears every wheel. The value passed is the slot
                // index drawn, not an angle.
                if (OnSpinOver != null)
				{
				   OnSpinOver(rewardIndex);
				}
			}
		}
	}

    // Called by wheelmanager when the wheel is disabled
	private void OnDisable()
	{
	    animator.SetBool("Spin", false);
	}

    // Called by the wheelmanager to initialize the wheel
	public void InitializeSpinWheel(int[] _probabilities)
	{
		probabilities = _probabilities;
	}

	// Before spin we need to set the animation curve
    // And calculate the reward result
	// Which will move the wheel accordigly 
	public void InitializeSpin()
	{
		// Ignored while spinning, so a second tap cannot redraw the reward mid-spin.
		if (!spin)
		{
			// Must run first, because the curve's end key depends on rewardIndex.
			CalculateSpinRewardResult();
			SetAnimationCurve();
			spin = true;
			timer = 0;
		}
    }

	// Algorithm to calculate reward result
	private void CalculateSpinRewardResult()
	{
	    rewardIndex = 0;

	    // probabilities must be set and non-empty before a spin, or this throws.
	    baseProbability = this.probabilities[0];

	    this.probabilitySum = 0;

	    for (int i = 0; i < probabilities.Length; i++)
	    {
	        this.probabilitySum += this.probabilities[i];
	    }

	    // Max is exclusive. With weights {1,2,3,4}, pickedValue is 0-9, giving index 0 for 0, 1
	    // for 1-2, 2 for 3-5 and 3 for 6-9. A zero weight is never picked.
	    this.pickedValue = UnityEngine.Random.Range(0, this.probabilitySum);

	    if (this.baseProbability > pickedValue)
		{
		    // reward is alredy obtained - rewardIndex is already 0
		}
		else
		{
            for (int i = 1; i < probabilities.Length; i++)
            {
                this.baseProbability += this.probabilities[i];

                if (this.baseProbability > this.pickedValue)
                {
                    this.rewardIndex = i;
                    break;
                }
            }
        }
    }

	private void CalculatePositionToStop()
	{
		/// remove final key
		rotCurve.RemoveKey(1);

		int extra = 360 - (rewardIndex * degreesPerSlot);
		angularTarget = CURVE_END + extra;
        Debug.LogError("Extra " + extra);

		rotCurve.AddKey(1f, angularTarget);
	}

	private void SetAnimationCurve()
	{

        // Example for index 3: extra is 252 and the target is 2052. The keys are 203.4, then
        // 1830.6, an overshoot to 2070, then a settle at 2052, which is 108 = 3 × 36 modulo 360.
        RemoveAllKeyFrames();
        
        int extra = 360 - (rewardIndex * degreesPerSlot);
        angularTarget = CURVE_END + extra;

        var tgt = angularTarget - (degreesPerSlot / 2);
        rotCurve.AddKey(0.15f, tgt * 0.1f);
        rotCurve.AddKey(0.65f, tgt - (tgt * 0.1f));
        rotCurve.AddKey(0.8f,  angularTarget + (degreesPerSlot / 2));
        rotCurve.AddKey(1f, angularTarget);  //The wheel will stop at backward of the triangle.
    }
	
	void RemoveAllKeyFrames()
	{
		Int32 KeyMax = rotCurve.length;
		// Stops above 0, keeping the first key from the Inspector curve as the start value.
		for (Int32 i = KeyMax - 1; i > 0 ; --i)
		{
			rotCurve.RemoveKey(i);
		}
	}

     public void Spin()
    {
        InitializeSpin();
    }

	float lastKey = 0f;

}
