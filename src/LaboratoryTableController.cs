/*
 * Runs a colour-mixing minigame in which a pipette carries colours from test tubes into a two-slot
 * flask. Start reads the game mode and the wanted-microbe index from BufferManager. It then gives
 * every tube a colour index, making sure the level's two target indices are among them, and
 * shuffles them. Taps on tubes and on the flask come into TapToBottle and TapEmptiedCapacity,
 * which run chains of DOTween moves and fills. The shared `ready` flag blocks new taps until a
 * chain's last callback clears it. When the second flask slot fills, its two colour indices are
 * compared with the level pair in either order, which leads either to mixing or to a reset.
 */
using System.Collections.Generic;
using UnityEngine;
using FenveFen;
using DG.Tweening;
using UnityEngine.UI;
using EnumeratorsType;

public class LaboratoryTableController : MonoBehaviour {

	/// <summary>
	/// Set in Awake and used by TestTube.OnTouchDown to reach the controller; the most recent Awake
	/// overwrites it.
	/// </summary>
	public static LaboratoryTableController Instance;

 	/// <summary>
 	/// Indexed by numberMicrobe; each entry holds the two indices into colors whose mix is the
 	/// right answer.
 	/// </summary>
 	public RecLevel[] levels;
	/// <summary>
	/// After Start, holds one colour index per bottle, and entry i belongs to bottles[i].
	/// </summary>
	List<int> testTubeColors;
	public Color32[] colors;
	public TestTube[] bottles;
	public int numberMicrobe;
	public EmptyBottle mainBottle;
	public FotoBadMicrobe fotoWantedMicrobe;
	public Pipette pipette;

	/// <summary>
	/// Tap gate: cleared when an animation chain starts and set again in its final callback, so
	/// taps during an animation are ignored.
	/// </summary>
	bool ready;
	/// <summary>
	/// A field rather than a local because the tween callbacks read it after the search loop has
	/// finished.
	/// </summary>
	TestTube tmpBottle;

	[HeaderAttribute("ParticleSystem_FX")]
	public ParticleSystem wrongChoice;
	public ParticleSystem rightChoice;
	public Bloopers bloopers;
	public Image degreeMix;

	public GameMod gameMode;

	public void Awake()
	{
		Instance = this;
	}

	public Image GetDegreeMix
	{
		get
		{
			return degreeMix;
		}
	}

	public bool Ready
	{
		get
		{
			return ready;
		}
		set
		{
			ready = value;
		}
	}
		
	/// <summary>
	/// Swaps each position with a random position anywhere in the list, in place, and returns the
	/// same list; Random.Range(int, int) excludes its maximum, so r stays in 0..Count-1.
	/// </summary>
	public List<int> ShuffleInt(List<int> deck)
	{
		for (var i = 0; i < deck.Count; i++)
		{
			var tmp = deck[i];
			var r = Random.Range(0, deck.Count);
			deck[i] = deck[r];
			deck[r] = tmp;
		}
		return deck;
	}

	public void Start () 
	{
		AudioController.PlayMusic("Loop 25 song");
		AudioController.PlaySound("laboratoryFon", true);
		// Buffer values replace the inspector values only when they are present.
		if (BufferManager.GetVar(BufferManager.Vars.GameMode) != null)
		{
			gameMode = (GameMod)(int)(BufferManager.GetVar(BufferManager.Vars.GameMode));
		}
		print(gameMode);
		AudioController.PlaySound("hp-10");
		if (BufferManager.GetVar(BufferManager.Vars.NumberWantedMicrobe) != null)
		{
			numberMicrobe = (int)(BufferManager.GetVar(BufferManager.Vars.NumberWantedMicrobe));
		}
		degreeMix.gameObject.SetActive(false);
		testTubeColors = new List<int>();
		// The target pair goes in first so both are on the table even when there are fewer bottles
		// than colours. Example: 6 colours, 4 bottles, pair (1,4) gives [1,4], then 0 and 2 are
		// added and the loop stops at i=3 with [1,4,0,2].
		testTubeColors.Add(levels[numberMicrobe].numberColor1);
		testTubeColors.Add(levels[numberMicrobe].numberColor2);
		for (int i = 0; i < colors.Length; i++) 
		{
			if(testTubeColors.Count >= bottles.Length) 
			{
				break;
			}
			if(i != levels[numberMicrobe].numberColor1 && i != levels[numberMicrobe].numberColor2) 
			{
				testTubeColors.Add(i);
			}
		}
		// Shuffled so the target tubes do not sit at fixed positions.
		testTubeColors = ShuffleInt(testTubeColors);
		for (int i = 0; i < bottles.Length; i++) 
		{
			// Each tube gets both the colour and its index; later checks compare the index, not
			// the Color32.
			bottles[i].Init(colors[testTubeColors[i]], testTubeColors[i]);
		}
		fotoWantedMicrobe.Init(numberMicrobe);
		ready = true;

		// Finds the tube holding numberColor2 for the tutorial hint; stays 0 when none matches.
		int tutorialNeedTube = 0;
		for (int i = 0; i < bottles.Length; i++) 
		{
			if(bottles[i].GetNumber == levels[numberMicrobe].numberColor2)
			{
				tutorialNeedTube = i;
				break;
			}
		}

		TutorialController.Instance.TapToPoint(bottles[tutorialNeedTube].transform.position);
		TutorialController.Instance.HighlightTheObject(fotoWantedMicrobe.transform.position, 1.5f, PositionOnTheDcreen.Left);
	}

	/// <summary>
	/// Pours the pipette's colour into the next free flask slot; countSlotsComplete == 2 means both
	/// slots are now filled and the mix is judged.
	/// </summary>
	public void TapEmptiedCapacity(EmptyBottle bottle, Vector2 positionBottle, Image freeSlot, int countSlotsComplete)
	{
		// Acts only when the pipette carries a colour and no chain is running.
		if(pipette.IsUsed && ready)
		{
			ready = false;
			// Uses the same path as TapToBottle: above the target at height 5.6 with an x offset
			// of 0.42, then down to 2.9 above it.
			pipette.GetTransform.DOMove(new Vector2(positionBottle.x + 0.42f, 5.6f), 0.5f).OnComplete(()=>
				{
					pipette.GetTransform.DOMoveY(positionBottle.y + 2.9f, 0.5f).OnComplete(()=>
						{
							freeSlot.color = pipette.GetImage.color;
							// The flask records the colour index the pipette carries, and that
							// index is checked once both slots are filled.
							bottle.SetColorNumber = pipette.NumberSelection;
							pipette.GetImage.DOFillAmount(0, 0.7f).SetEase(Ease.OutBack);
							freeSlot.DOFillAmount(1f, 0.7f).SetEase(Ease.OutBack).OnComplete(()=>
								{
									pipette.IsUsed = false;
									// -1 marks an empty pipette.
									pipette.NumberSelection = -1;

									pipette.GetTransform.DOMove(new Vector2(positionBottle.x + 0.3f, 5.6f), 0.5f).OnComplete(()=>
											{
												// ready stays false while judging: TheWrongChoice
												// unlocks taps itself, while TheRightChoice leaves
												// them locked during mixing.
												if(countSlotsComplete == 2)
												{
													// Order does not matter; a level pair (2,5) accepts
													// a flask holding 2 then 5 or 5 then 2.
													if(mainBottle.GetComponentNumber1 == levels[numberMicrobe].numberColor1 && mainBottle.GetComponentNumber2 == levels[numberMicrobe].numberColor2)
													{
														TheRightChoice();
													}
													else if(mainBottle.GetComponentNumber2 == levels[numberMicrobe].numberColor1 && mainBottle.GetComponentNumber1 == levels[numberMicrobe].numberColor2)
													{
														TheRightChoice();
													}
													else
													{
														TheWrongChoice();
													}
												}
												else
												{
													Ready = true;
												}
											});

								});
						});
				});
		}
	}

	/// <summary>
	/// Has three cases. An empty pipette on a full tube draws from it. A tap on the tube whose
	/// colour the pipette holds puts that colour back. A full tube with a different colour in the
	/// pipette first returns the old colour to its own tube, then repeats the tap.
	/// </summary>
	public void TapToBottle(TestTube bottle, Vector2 positionBottle, Color32 color, int numColor, bool isEmpty)
	{
		if(ready)
		{
			if(!pipette.IsUsed && !isEmpty)
			{
				ready = false;
				pipette.GetTransform.DOMove(new Vector2(positionBottle.x + 0.42f, 5.6f), 0.5f).SetEase(Ease.InOutCubic).OnComplete(() => 
					{
						pipette.GetTransform.DOMoveY(positionBottle.y + 2.9f, 0.5f).SetEase(Ease.InOutCubic).OnComplete(() => 
							{
								pipette.GetImage.color = color;
								pipette.GetImage.DOFillAmount(1f, 0.7f).SetEase(Ease.OutBack);
								// The tube's image drops to 0.7 fill while the pipette's fills to
								// 1.
								bottle.GetImage.DOFillAmount(0.7f, 0.7f).SetEase(Ease.OutBack).OnComplete(()=>
									{
										pipette.NumberSelection = numColor;
										pipette.IsUsed = true;
										// IsEmpty marks the tube as drawn from, although its image
										// stays 70% full.
										bottle.IsEmpty = true;

										pipette.GetTransform.DOMove(new Vector2(positionBottle.x + 0.3f, 5.6f), 0.5f)
											.SetEase(Ease.InOutCubic)
											.OnComplete(()=> 
												{
													print(gameMode);
													TutorialController.Instance.DestroyAllHelps();
													Ready = true;
													// In easy mode the flask pour starts by itself
													// through mainBottle.TapEaseMode; otherwise the
													// tutorial points at the flask.
													if(gameMode.ToString() == "easy")
													{
														mainBottle.TapEaseMode();
													}
													else
													{
														TutorialController.Instance.TapToPoint(mainBottle.transform.position);
													}
												});
									});
							});
					});
			}
			else
			{
				if(pipette.NumberSelection == numColor)
				{
					ready = false;
					pipette.GetTransform.DOMoveY(positionBottle.y + 2.9f, 0.5f).OnComplete(()=>
						{
							pipette.GetImage.DOFillAmount(0, 0.7f).SetEase(Ease.OutBack);
							bottle.GetImage.DOFillAmount(1f, 0.7f).SetEase(Ease.OutBack).OnComplete(()=> 
								{
									pipette.IsUsed = false;
									bottle.IsEmpty = false;

									pipette.GetTransform.DOMove(new Vector2(positionBottle.x + 0.3f, 5.6f), 0.5f)
										.OnComplete(()=> 
											{
												ready = true;
											});
								});
						});
				}
				// The held colour's tube is found by colour index. ready is set true before the
				// repeated call so that call gets past its own gate, and isEmpty is passed as
				// false.
				if(pipette.NumberSelection != numColor && !isEmpty)
				{
					ready = false;
					for (int i = 0; i < bottles.Length; i++) 
					{
						if(bottles[i].GetNumber == pipette.NumberSelection)
						{
							tmpBottle = bottles[i];
							break;
						}
					}
					pipette.GetTransform.DOMoveY(tmpBottle.gameObject.transform.position.y + 2.9f, 0.5f).OnComplete(()=>
						{
							pipette.GetImage.DOFillAmount(0, 0.7f).SetEase(Ease.OutBack);
							tmpBottle.GetImage.DOFillAmount(1f, 0.7f).SetEase(Ease.OutBack).OnComplete(()=> 
								{
									pipette.NumberSelection = -1;
									pipette.IsUsed = false;
									tmpBottle.IsEmpty = false;

									pipette.GetTransform.DOMove(new Vector2(tmpBottle.gameObject.transform.position.x + 0.3f, 5.6f), 0.5f).OnComplete(()=>
										{	
											ready = true;
											TapToBottle(bottle, positionBottle, color, numColor, false);
										});
								});
						});
				}
			}
		}
	}

	/// <summary>
	/// Splashes both slot colours, empties the flask, refills every tube and clears its empty mark,
	/// then unlocks taps; the pipette is already empty after the pour.
	/// </summary>
	void TheWrongChoice()
	{
		AudioController.PlaySound("hp-12");
		wrongChoice.Play();
		bloopers.PlayFX(mainBottle.colorSlot_1.color, mainBottle.colorSlot_2.color);
		mainBottle.Clear();
		for (int i = 0; i < bottles.Length; i++) 
		{
			bottles[i].Clear();
		}
		ready = true;
	}

	/// <summary>
	/// Shows degreeMix at zero fill and hands it to mainBottle.MixingActivate; ready stays false.
	/// </summary>
	void TheRightChoice()
	{	
		AudioController.PlaySound("hp-14");
		degreeMix.gameObject.SetActive(true);
		degreeMix.fillAmount = 0;
		mainBottle.MixingActivate(degreeMix);
	}

	/// <summary>
	/// After a 3 s delay the pipette descends to the flask, takes the result colour while the
	/// result fill drops to 0.6, flies up to y=10, then loads the OpenMicroscope scene.
	/// </summary>
	public void Win()
	{
		TutorialController.Instance.CurrentSceneTutorialEnd();
		rightChoice.Play();
		AudioController.PlaySound("hp-15");
		pipette.GetTransform.DOMoveY(mainBottle.transform.position.y + 3f, 0.5f).SetDelay(3f).OnComplete(()=>
			{
				pipette.GetImage.color = mainBottle.GetResult.color;
				pipette.GetImage.DOFillAmount(1f, 0.7f).SetEase(Ease.OutBack);
				mainBottle.GetResult.DOFillAmount(0.6f, 0.7f).SetEase(Ease.OutBack).OnComplete(()=>
					{
						pipette.GetTransform.DOMoveY(10f, 1f).OnComplete(()=>
							{
								SceneLoader.Instance.SwitchToScene(Scenes.OpenMicroscope);
							});
					});
			});
	}

	/// <summary>
	/// Serializable so levels can be edited in the inspector.
	/// </summary>
	[System.Serializable]
	public struct RecLevel
	{
		public int numberColor1;
		public int numberColor2;
	}
}
