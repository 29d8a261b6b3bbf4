/*
 * Runs a bottle with two color slots: it records two component numbers, averages the two slot
 * colors, and plays a DOTween sequence that ends in a win. Every tap goes through TapToBottle.
 * While mixing is false, the tap picks the next slot and passes it to LaboratoryTableController.
 * Once MixingActivate's hand move finishes and sets mixing, the next tap runs Mixing instead.
 * Mixing fades in the averaged color, stores it in BufferManager and calls
 * LaboratoryTableController.Win. Clear resets both component numbers to -1, which marks a slot as
 * empty, and sets both slot fills to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EmptyBottle : MonoBehaviour
{
    public Image colorSlot_1;
    public Image colorSlot_2;
    int properComponent_1;
    int properComponent_2;

    public Transform hand;
    bool mixing;
    int punch = 120;
    bool punchOn = true;

    Color32 resultColor;
    Image degree;
    public Image result;
    float fade;

    public Image GetFreeSlot()
    {
	    return colorSlot_1;
    }

    void Start()
    {
        Clear();
        hand.position = new Vector2(-8, 13); 
        punchOn = true;     
    }
    public int GetComponentNumber1
    {
        get{return properComponent_1;}
    }
    public int GetComponentNumber2
    {
        get{return properComponent_2;}
    }

    public Image GetResult
    {
        get{return result;}
    }

    /// <summary>
    /// The first value goes to component 1. Once component 1 is no longer negative, each later
    /// value overwrites component 2.
    /// </summary>
    public int SetColorNumber
    {
        set
        {
        if (properComponent_1 < 0) 
            {
                properComponent_1 = value;
            }
            else
            {
                properComponent_2 = value;
            }
        }
    }


    public void Clear()
    {
	    mixing = false;

        properComponent_1 = -1;
        properComponent_2 = -1;
        colorSlot_1.fillAmount = 0;
        colorSlot_2.fillAmount = 0;
    }

    /// <summary>
    /// Averages each channel in int arithmetic, so a byte cannot overflow. For example, red 255 and
    /// 0 give 127.5, and RoundToInt turns that into 128. Alpha is always set to 255.
    /// </summary>
    Color32 ColorMixing(Color32 color1, Color32 color2)
    {
        Color32 mix;
        mix.r = (byte)Mathf.RoundToInt((color1.r + color2.r) * 0.5f);
        mix.g = (byte)Mathf.RoundToInt((color1.g + color2.g) * 0.5f);
        mix.b = (byte)Mathf.RoundToInt((color1.b + color2.b) * 0.5f);
        mix.a = 255;
        return mix;
    }

    public void MixingActivate(Image degreeMix)
    {
        degree = degreeMix;    
        resultColor = ColorMixing(colorSlot_1.color, colorSlot_2.color);
        // The result starts fully transparent. Mixing later fades it to resultColor over one
        // second.
        result.color = new Color32(resultColor.r, resultColor.g, resultColor.b, 0);

        // Mixing is only turned on after the 0.5 s hand move completes. Taps during the move still
        // take the slot-selection branch.
        hand.DOLocalMove(new Vector2(-1.6f,  4.42f), 0.5f).OnComplete( ()=> 
	    {
	        mixing = true;
        });
    }

    public void TapEaseMode ()
    {
        TapToBottle ();
    }

    void TapToBottle()
    {
        if (!mixing)
        {
            // Step 1 goes with the first slot and step 2 with the second. The choice depends only
            // on whether component 1 has been set.
            int step = 0;
            Image freeSlot;
            TutorialController.Instance.DestroyAllHelps ();
            
           // add freeSlot
            if (properComponent_1 >= 0)
            {
                freeSlot = colorSlot_2;
                step = 2;
            }
            else
            {
                step = 1;
                freeSlot = colorSlot_1;
            }
            LaboratoryTableController.Instance.TapEmptiedCapacity(
                this, gameObject.transform.position, freeSlot, step
            );
        }
        else
        {
            Mixing();
        }
    }

    public void OnTouchDown ()
    {
        TapToBottle ();
    }

    void Mixing()
    {
        // Clearing the flag first sends any further tap to the slot-selection branch, so the
        // sequence does not start again.
        mixing = false;
        degree.DOColor(Color.clear, 0.3f).OnComplete( ()=> 
	    {
            hand.DOScale(new Vector3(0.6f, 0.6f,0.6f), 0.3f).OnComplete( ()=> 
	        {
                hand.DOScale(new Vector3(0.5f, 0.5f,0.5f), 0.2f).SetLoops(3,  LoopType.Yoyo).SetDelay(0.3f);
                // Timeline: the degree image fades in 0.3 s, the hand grows in 0.3 s, then the
                // rotation starts 0.5 s later and runs 3.6 s. After that the result fades in over
                // 1 s, and only then is the color stored and Win called.
                hand.DORotate(new Vector3(0, 0, -90), 3.6f).SetDelay(0.5f).OnComplete( ()=> 
	            {
                    result.DOColor(resultColor, 1.0f).OnComplete( ()=> 
	                {
                        BufferManager.SetVar(BufferManager.Vars.MixtureColor, resultColor);
                        LaboratoryTableController.Instance.Win();
                    });
                });

                // Tweens punch from its current value (120 on the first run) down to 20 over 3.6
                // s, the same length as the rotation. punchOn stays false while the tween updates
                // and is set back to true on completion, just before the tutorial ends.
                DOTween.To(()=> punch, x=> punch = x, 20, 3.6f).OnUpdate(()=> 
	            {
                    punchOn = false;
		        }).OnComplete(()=> 
		                            {
                                        punchOn = true;
                                        TutorialController.Instance.CurrentSceneTutorialEnd();
                                    });
                });
        });
    }
}
