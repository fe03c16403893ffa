/*
 * Runs the live-practice tutorial: three rhythm drills (tap, flick, long tap) played against a
 * practice track, each retried until no note in it is missed, with tutorial dialogs between them.
 * Init must run first. It measures note travel distance, reads the Option and DefaultSetting text
 * assets into global settings, and builds the tutorial overlay; StartLivePractice then starts the
 * DoPractice coroutine. DoPractice runs each drill as an observable coroutine (DoTapPractice,
 * DoFlickPractice, DoLongPressPractice), which reports a FailureType through OnNext on a miss or
 * calls OnCompleted on success. Notes are spawned by comparing music time plus travel time against
 * fixed target times, then moved and judged every frame. Judged notes are replaced by effect
 * objects kept in a shared list until DestroyEffects clears them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using System.Globalization;

/// <summary>
/// The retry loops reset neither m_Depth nor m_effectObjectList, so both carry over across drills
/// and attempts: depths keep decreasing and the effect list keeps its slots.
/// </summary>
public class LivePractice
{
	/// <summary>
	/// Note travel speed in local units per unit of music time. Init sets 450, but Read overwrites
	/// it with the second value of the Option file's third section, so the file value is the one
	/// the drills use.
	/// </summary>
	public static float g_speed;

	/// <summary>
	/// Distance between the left base icon and the left listener, in local coordinates. g_length /
	/// g_speed is the time a note needs to cross it, and the drills use that to spawn notes early
	/// enough to arrive on their target time.
	/// </summary>
	public static float g_length;

	private Tutorial_Live_Practice m_tutorial_Live_Practice;

	/// <summary>
	/// Next draw depth per lane, indexed by RhythmData.m_positionType. Each note takes the current
	/// value and then lowers it by 2. Init starts both lanes at 10000, and nothing here resets them
	/// afterwards.
	/// </summary>
	private int[] m_Depth = new int[2];

	private GameObject m_anchor_Rhythm_listener_R;

	private GameObject m_anchor_Rhythm_listener_L;

	private GameObject m_leftRhythmListener;

	private GameObject m_rightRhythmListener;

	/// <summary>
	/// Judgment text and particle objects made by CreateNoteEffect and CreateLogTapEffect;
	/// DestroyEffects destroys only the ones that have gone inactive.
	/// </summary>
	private List<GameObject> m_effectObjectList = new List<GameObject>();

	/// <summary>
	/// Alpha passed to every note's Init; set to 1 in Init and not changed afterwards.
	/// </summary>
	private float m_copyAlpha;

	private RhythmBasicData m_rhythBasicData;

	/// <summary>
	/// Music times at which the three tap or flick notes should reach the listener: left, right,
	/// then both lanes together. Example: with a travel time of 1.0, the first note is spawned once
	/// music time reaches 5.006.
	/// </summary>
	private float[] m_rhythmTime = new float[]
	{
		6.006f,
		8.006f,
		10.006f
	};

	/// <summary>
	/// Arrival times of the long-tap start notes for the left, right and both-lane holds. Each is
	/// 1.5 before the matching entry of m_longtapEndRhythmTime, so every hold lasts 1.5 in music
	/// time.
	/// </summary>
	private float[] m_longtapFirstRhythmTime = new float[]
	{
		4.506f,
		6.506f,
		8.506f
	};

	/// <summary>
	/// Arrival times of the long-tap end notes. An end note is created together with its start note
	/// but is only moved once music time plus travel time reaches its value here.
	/// </summary>
	private float[] m_longtapEndRhythmTime = new float[]
	{
		6.006f,
		8.006f,
		10.006f
	};

	/// <summary>
	/// The object given to Init. Notes are created under it, and it supplies the UserOperation and
	/// Screen_LivePractice_Top components.
	/// </summary>
	private GameObject m_parentObject;

	public LivePractice()
	{
	}

	/// <summary>
	/// Must run before StartLivePractice. It prepares the scene state, global settings and overlay
	/// that the drill coroutines read. Later steps depend on objects with the rhythm tags being
	/// present in the scene.
	/// </summary>
	public void Init(GameObject parent)
	{
		this.m_parentObject = parent;
		// Input stays off until StartLivePractice turns it back on.
		this.m_parentObject.GetComponent<UserOperation>().enabled = false;
		// Default speed; Read further down replaces it when the Option file supplies one.
		LivePractice.g_speed = 450f;
		// FindGameObjectWithTag returns null when no object carries the tag, so this line throws
		// unless both tagged objects exist.
		LivePractice.g_length = Vector2.Distance(GameObject.FindGameObjectWithTag("rhythm_icom_base_left").transform.localPosition, GameObject.FindGameObjectWithTag("rhythm_listener_left").transform.localPosition);
		UISprite rightBaseSprite = GameObject.FindGameObjectWithTag("rhythm_icom_base_right").transform.FindChild("Sprite (sp_Rhythm_icom_arrow_base_W)").gameObject.GetComponent<UISprite>();
		UISprite leftBaseSprite = GameObject.FindGameObjectWithTag("rhythm_icom_base_left").transform.FindChild("Sprite (sp_Rhythm_icom_arrow_base_W)").gameObject.GetComponent<UISprite>();
		UISprite rightOutlineSprite = GameObject.FindGameObjectWithTag("rhythm_icom_base_right").transform.FindChild("Sprite (sp_Rhythm_icom_arrow_outline)").gameObject.GetComponent<UISprite>();
		UISprite leftOutlineSprite = GameObject.FindGameObjectWithTag("rhythm_icom_base_left").transform.FindChild("Sprite (sp_Rhythm_icom_arrow_outline)").gameObject.GetComponent<UISprite>();
		this.m_copyAlpha = 1f;
		// Only alpha is set to 0 on the four arrow sprites; each keeps its own RGB.
		rightBaseSprite.color = new Color(rightBaseSprite.color.r, rightBaseSprite.color.g, rightBaseSprite.color.b, 0f);
		rightOutlineSprite.color = new Color(rightOutlineSprite.color.r, rightOutlineSprite.color.g, rightOutlineSprite.color.b, 0f);
		leftBaseSprite.color = new Color(leftBaseSprite.color.r, leftBaseSprite.color.g, leftBaseSprite.color.b, 0f);
		leftOutlineSprite.color = new Color(leftOutlineSprite.color.r, leftOutlineSprite.color.g, leftOutlineSprite.color.b, 0f);
		// Created before Read because Read writes the temp and speed values into it.
		this.m_rhythBasicData = new RhythmBasicData();
		this.Read();
		this.DefaultSettingRead();
		for (int i = 0; i < 2; i++)
		{
			this.m_Depth[i] = 10000;
		}
		this.m_leftRhythmListener = GameObject.FindGameObjectWithTag("rhythm_listener_left").gameObject;
		this.m_rightRhythmListener = GameObject.FindGameObjectWithTag("rhythm_listener_right").gameObject;
		// The listener anchors are children of the parent's Camera child; the long-tap bars are
		// instantiated under them.
		Transform transform = parent.transform.FindChild("Camera").gameObject.transform;
		this.m_anchor_Rhythm_listener_R = transform.FindChild("Anchor_Rhythm_listener_R").gameObject;
		this.m_anchor_Rhythm_listener_L = transform.FindChild("Anchor_Rhythm_listener_L").gameObject;
		// The overlay that shows drill text and success animations; StartLivePractice disposes it
		// when the practice ends.
		GameObject gameObject = ObjectGenerator.SharedInstance.InstantiatePrefab(null, "Tutorial_Live_Practice");
		this.m_tutorial_Live_Practice = gameObject.GetComponent<Tutorial_Live_Practice>();
	}

	/// <summary>
	/// Starts the practice flow and returns at once. OnEnd runs only after DoPractice has finished
	/// and the overlay has been disposed.
	/// </summary>
	public void StartLivePractice(Action OnEnd = null)
	{
		// A null OnEnd is replaced by an empty delegate, so the completion handler can call it
		// without a check.
		Action onEnd = (OnEnd != null) ? OnEnd : delegate
		{
		};
		Func<IEnumerator> coroutineFunction = new Func<IEnumerator>(this.DoPractice);
		// With publishEveryYield set to false, UniRx emits a single Unit when DoPractice ends
		// rather than one on every yield, so this handler runs once.
		IDisposable disposable = Observable.FromCoroutine(coroutineFunction, false).Subscribe(delegate (Unit _)
		{
			this.m_tutorial_Live_Practice.Dispose();
			onEnd();
		});
		// Runs right after the coroutine starts, not after it ends, so input is live during the
		// drills.
		this.m_parentObject.GetComponent<UserOperation>().enabled = true;
	}

	/// <summary>
	/// For each drill it shows a tutorial step, plays the overlay text, then repeats the drill
	/// until the drill's coroutine completes. Every wait uses a flag that a callback clears and
	/// that is polled once per frame.
	/// </summary>
	private IEnumerator DoPractice()
	{
		// Captured by the callbacks below and set back to true before each new wait.
		bool loopFlag = true;
		TutorialHelper.Instance.Start(eTUTORIAL_STEP.LIVE_PRACTICE1, delegate ()
		{
			loopFlag = false;
		});
		while (loopFlag)
		{
			yield return null;
		}
		loopFlag = true;
		this.m_tutorial_Live_Practice.SetMode(Tutorial_Live_Practice.Mode.eTAP);
		this.m_tutorial_Live_Practice.PlayTextAnime(delegate ()
		{
			loopFlag = false;
		});
		while (loopFlag)
		{
			yield return null;
		}
		// Retry loop with one pass per attempt. A tap failure from OnNext ends the attempt;
		// OnCompleted ends both the attempt and the loop.
		bool tapPractice = true;
		while (tapPractice)
		{
			bool tapFlag = true;
			// Wraps DoTapPractice so that FromCoroutine can hand it the observer it reports
			// through.
			Func<IObserver<LivePractice.FailureType>, IEnumerator> tapCoroutine = delegate (IObserver<LivePractice.FailureType> ob1)
			{
				return this.DoTapPractice(ob1);
			};
			IDisposable tap = Observable.FromCoroutine<LivePractice.FailureType>(tapCoroutine).Subscribe(delegate (LivePractice.FailureType error)
			{
				// Only the three tap failures end the attempt; any other value leaves tapFlag set.
				if (error == LivePractice.FailureType.eLEFT_TAP_FAILURE || error == LivePractice.FailureType.eRIGHT_TAP_FAILURE || error == LivePractice.FailureType.eSAMETIME_TAP_FAILURE)
				{
					tapFlag = false;
				}
			}, delegate ()
			{
				// Completion means no tap note was missed, so the drill is over.
				tapFlag = false;
				tapPractice = false;
			});
			while (tapFlag)
			{
				yield return null;
			}
			// Ends this attempt's subscription before the next one is created.
			tap.Dispose();
			// Pauses one second, then destroys judgment effects that have turned inactive; effects
			// still active stay in the list.
			yield return new WaitForSeconds(1f);
			this.DestroyEffects();
			yield return null;
		}
		this.DestroyEffects();
		loopFlag = true;
		TutorialHelper.Instance.Start(eTUTORIAL_STEP.LIVE_PRACTICE2, delegate ()
		{
			loopFlag = false;
		});
		// Home BGM starts right after the step begins, before the wait for it to close.
		SoundManager.Instance.PlayHomeBGM();
		while (loopFlag)
		{
			yield return null;
		}
		// The overlay is switched to flick mode before its text animation plays.
		this.m_tutorial_Live_Practice.SetMode(Tutorial_Live_Practice.Mode.eFLICK);
		loopFlag = true;
		this.m_tutorial_Live_Practice.PlayTextAnime(delegate ()
		{
			loopFlag = false;
		});
		while (loopFlag)
		{
			yield return null;
		}
		// Same retry pattern as the tap drill, reacting only to the flick failures.
		bool flickPractice = true;
		while (flickPractice)
		{
			bool flickFlag = true;
			Func<IObserver<LivePractice.FailureType>, IEnumerator> flickCoroutine = delegate (IObserver<LivePractice.FailureType> ob1)
			{
				return this.DoFlickPractice(ob1);
			};
			IDisposable flick = Observable.FromCoroutine<LivePractice.FailureType>(flickCoroutine).Subscribe(delegate (LivePractice.FailureType error)
			{
				if (error == LivePractice.FailureType.eLEFT_FLICK_FAILURE || error == LivePractice.FailureType.eRIGHT_FLICK_FAILURE || error == LivePractice.FailureType.eSAMETIME_FLICK_FAILURE)
				{
					flickFlag = false;
				}
			}, delegate ()
			{
				flickFlag = false;
				flickPractice = false;
			});
			while (flickFlag)
			{
				yield return null;
			}
			flick.Dispose();
			yield return new WaitForSeconds(1f);
			this.DestroyEffects();
			yield return null;
		}
		this.DestroyEffects();
		loopFlag = true;
		TutorialHelper.Instance.Start(eTUTORIAL_STEP.LIVE_PRACTICE3, delegate ()
		{
			loopFlag = false;
		});
		SoundManager.Instance.PlayHomeBGM();
		while (loopFlag)
		{
			yield return null;
		}
		this.m_tutorial_Live_Practice.SetMode(Tutorial_Live_Practice.Mode.eLongTap);
		loopFlag = true;
		this.m_tutorial_Live_Practice.PlayTextAnime(delegate ()
		{
			loopFlag = false;
		});
		while (loopFlag)
		{
			yield return null;
		}
		// Same retry pattern for long taps, reacting only to the long-tap failures.
		bool longtapPractice = true;
		while (longtapPractice)
		{
			bool longtapFlag = true;
			Func<IObserver<LivePractice.FailureType>, IEnumerator> longtapCoroutine = delegate (IObserver<LivePractice.FailureType> ob1)
			{
				return this.DoLongPressPractice(ob1);
			};
			IDisposable longtap = Observable.FromCoroutine<LivePractice.FailureType>(longtapCoroutine).Subscribe(delegate (LivePractice.FailureType error)
			{
				if (error == LivePractice.FailureType.eLEFT_LONGTAP_FAILURE || error == LivePractice.FailureType.eRIGHT_LONGTAP_FAILURE || error == LivePractice.FailureType.eSAMETIME_LONGTAP_FAILURE)
				{
					longtapFlag = false;
				}
			}, delegate ()
			{
				longtapFlag = false;
				longtapPractice = false;
			});
			while (longtapFlag)
			{
				yield return null;
			}
			longtap.Dispose();
			yield return new WaitForSeconds(1f);
			this.DestroyEffects();
			yield return null;
		}
		this.DestroyEffects();
		loopFlag = true;
		TutorialHelper.Instance.Start(eTUTORIAL_STEP.LIVE_PRACTICE4, delegate ()
		{
			loopFlag = false;
		});
		SoundManager.Instance.PlayHomeBGM();
		while (loopFlag)
		{
			yield return null;
		}
		// After the last step, the end-of-training step is passed to
		// Title_NW_Manager.SetTutorialStepAPI. The loop then polls IsAccessEnd each frame, so
		// onEnd in StartLivePractice also waits for that access.
		TutorialData data = default(TutorialData);
		data.simpliyStep = ETutorialSimpliyStep.eEndLiveTraining;
		data.type = ETutorialType.eSkip;
		Title_NW_Manager.GetInst().SetTutorialStepAPI(data);
		while (!Title_NW_Manager.GetInst().IsAccessEnd())
		{
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Tap drill: a left note, a right note, then one note on each lane together, each timed to
	/// m_rhythmTime. The first miss reports the matching failure and ends the attempt. If all three
	/// are hit, the track stops, the success animation plays, and the drill completes.
	/// </summary>
	private IEnumerator DoTapPractice(IObserver<LivePractice.FailureType> observer)
	{
		// Starts the practice track that GetMusicTime is read against below.
		SoundManager.Instance.PlayOption(0, false);
		float soundTime = 0f;
		// Travel time from base icon to listener. Example: g_length 450 and g_speed 450 give 1.0,
		// so a note due at 6.006 is spawned once music time reaches 5.006.
		float plusTime = LivePractice.g_length / LivePractice.g_speed;
		// soundTime starts at 0 and is refreshed once per frame until the spawn point is reached.
		while (soundTime + plusTime < this.m_rhythmTime[0])
		{
			soundTime = SoundManager.Instance.GetMusicTime();
			yield return null;
		}
		LivePracticeRhythmIcon note = this.CreateNote();
		RhythmData rData = new RhythmData();
		// The lane comes from rData.m_positionType, which is left at its default here and set to 1
		// for the right note below.
		note.Init(rData, this.m_copyAlpha, this.m_Depth[rData.m_positionType], 0);
		this.m_Depth[rData.m_positionType] -= 2;
		bool moving = true;
		JudgeResult jr = default(JudgeResult);
		while (moving)
		{
			// Move advances the note and returns its judgment; the loop runs until IsNoteMoving
			// sees a judged result.
			jr = note.Move();
			moving = LivePractice.IsNoteMoving(jr);
			yield return null;
		}
		// Effects are made before the note is destroyed because CreateNoteEffect reads the note's
		// position type, type and parent.
		this.CreateNoteEffect(note, jr);
		this.DestroyNote(note);
		// Only MISS fails; BAD and better let the drill go on.
		if (jr.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS)
		{
			observer.OnNext(LivePractice.FailureType.eLEFT_TAP_FAILURE);
		}
		else
		{
			// soundTime keeps its last value, so this wait can end at once if the music is already
			// past the next spawn point.
			while (soundTime + plusTime < this.m_rhythmTime[1])
			{
				soundTime = SoundManager.Instance.GetMusicTime();
				yield return null;
			}
			note = this.CreateNote();
			rData = new RhythmData
			{
				m_positionType = 1
			};
			note.Init(rData, this.m_copyAlpha, this.m_Depth[rData.m_positionType], 0);
			this.m_Depth[rData.m_positionType] -= 2;
			moving = true;
			jr = default(JudgeResult);
			while (moving)
			{
				jr = note.Move();
				moving = LivePractice.IsNoteMoving(jr);
				yield return null;
			}
			this.CreateNoteEffect(note, jr);
			this.DestroyNote(note);
			if (jr.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS)
			{
				observer.OnNext(LivePractice.FailureType.eRIGHT_TAP_FAILURE);
			}
			else
			{
				while (soundTime + plusTime < this.m_rhythmTime[2])
				{
					soundTime = SoundManager.Instance.GetMusicTime();
					yield return null;
				}
				LivePracticeRhythmIcon noteL = this.CreateNote();
				LivePracticeRhythmIcon noteR = this.CreateNote();
				rData = new RhythmData
				{
					m_positionType = 1
				};
				RhythmData rightData = rData;
				RhythmData leftData = new RhythmData();
				noteL.Init(rightData, this.m_copyAlpha, this.m_Depth[rightData.m_positionType], 0);
				this.m_Depth[rightData.m_positionType] -= 2;
				noteR.Init(leftData, this.m_copyAlpha, this.m_Depth[leftData.m_positionType], 0);
				this.m_Depth[leftData.m_positionType] -= 2;
				// Same_Timing_Object is built under the Transform that Screen_LivePractice_Top
				// returns for "Same". It is tied to both notes and both listeners and is moved
				// each frame along with them.
				Screen_LivePractice_Top component = this.m_parentObject.GetComponent<Screen_LivePractice_Top>();
				Transform script = component.GetScript<Transform>("Same");
				Same_Timing_Object sameObj = ObjectGenerator.SharedInstance.InstantiatePrefab(script.gameObject, "Same_Timing_Object").GetComponent<Same_Timing_Object>();
				sameObj.Init(noteL.gameObject, noteR.gameObject, this.m_leftRhythmListener, this.m_rightRhythmListener, this.m_Depth[leftData.m_positionType]);
				moving = true;
				// Each lane's first judged result is latched: once jr2 or jr3 leaves NONE, later
				// Move results no longer replace it.
				JudgeResult jr2 = new JudgeResult
				{
					Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE
				};
				JudgeResult jr3 = new JudgeResult
				{
					Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE
				};
				while (moving)
				{
					JudgeResult resultL = noteL.Move();
					JudgeResult resultR = noteR.Move();
					sameObj.Move();
					jr2 = ((jr2.Type != RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE) ? jr2 : resultL);
					jr3 = ((jr3.Type != RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE) ? jr3 : resultR);
					// The pair keeps moving until both lanes are judged.
					moving = (LivePractice.IsNoteMoving(jr2) || LivePractice.IsNoteMoving(jr3));
					yield return null;
				}
				this.CreateNoteEffect(noteL, jr2);
				this.CreateNoteEffect(noteR, jr3);
				this.DestroyNote(noteL);
				this.DestroyNote(noteR);
				UnityEngine.Object.Destroy(sameObj.gameObject);
				sameObj = null;
				// A miss on either lane fails the whole simultaneous step.
				if (jr2.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS || jr3.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS)
				{
					observer.OnNext(LivePractice.FailureType.eSAMETIME_TAP_FAILURE);
				}
				else
				{
					// Success path: stop the track, wait for the overlay's success animation, then
					// complete so that DoPractice leaves its retry loop.
					SoundManager.Instance.StopOption();
					bool loopFlag = true;
					this.m_tutorial_Live_Practice.PlaySuccessAnime(delegate ()
					{
						loopFlag = false;
					});
					while (loopFlag)
					{
						yield return null;
					}
					observer.OnCompleted();
				}
			}
		}
		yield break;
	}

	/// <summary>
	/// Long-tap drill in three phases: a left hold, a right hold, then a hold on both lanes. The
	/// start notes for the next phase are created early and kept inactive. They are shown and moved
	/// once their own time comes, so they are already travelling while the current hold ends.
	/// UpdateLongTap judges each hold, and a miss in a phase reports that phase's failure.
	/// </summary>
	private IEnumerator DoLongPressPractice(IObserver<LivePractice.FailureType> observer)
	{
		SoundManager.Instance.PlayOption(0, false);
		float soundTime = 0f;
		float plusTime = LivePractice.g_length / LivePractice.g_speed;
		// Spawn point for the first start note: music time plus travel time reaching 4.506.
		while (soundTime + plusTime < this.m_longtapFirstRhythmTime[0])
		{
			soundTime = SoundManager.Instance.GetMusicTime();
			yield return null;
		}
		// note1 is the left start note and note2 its end note. Both are created now, but note2
		// only moves from m_longtapEndRhythmTime[0].
		LivePracticeRhythmIcon note1 = this.CreateNote();
		LivePracticeRhythmIcon note2 = this.CreateNote();
		RhythmData firstData = new RhythmData
		{
			m_tapType = 1
		};
		note1.Init(firstData, this.m_copyAlpha, this.m_Depth[firstData.m_positionType], 0);
		this.m_Depth[firstData.m_positionType] -= 2;
		// Hold particle effect parented like the note and hidden until UpdateLongTap accepts the
		// start note.
		GameObject longTapLEffect = ObjectGenerator.SharedInstance.InstantiatePrefab(note1.gameObject.transform.parent.gameObject, "eff_Rhythum_longtap_Particle_L");
		Vector3 longTapLEffectPos = longTapLEffect.gameObject.transform.localPosition;
		// x is 100 for position type 0 and -100 otherwise, y is 100, and z keeps the prefab's
		// value.
		longTapLEffect.gameObject.transform.localPosition = new Vector3((float)((note1.PositionType != 0) ? -100 : 100), 100f, longTapLEffectPos.z);
		longTapLEffect.SetActive(false);
		// The bar under the left listener anchor, tied to the start note by Init and to the end
		// note by SetEndNote.
		Rhythm_Longtap_Object longtapObj = ObjectGenerator.SharedInstance.InstantiatePrefab(this.m_anchor_Rhythm_listener_L, "Rhythm_Longtap_Object").GetComponent<Rhythm_Longtap_Object>();
		longtapObj.Init(note1.gameObject);
		bool moving = true;
		RhythmData endData = new RhythmData
		{
			m_tapType = 2
		};
		note2.Init(endData, this.m_copyAlpha, this.m_Depth[endData.m_positionType], 0);
		longtapObj.SetEndNote(note2.gameObject);
		this.m_Depth[endData.m_positionType] -= 2;
		JudgeResult jr = new JudgeResult
		{
			Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE
		};
		JudgeResult jrEnd = new JudgeResult
		{
			Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE
		};
		// Start note of the right hold, created now but hidden until music time plus travel time
		// reaches 6.506.
		LivePracticeRhythmIcon note1R = this.CreateNote();
		firstData = new RhythmData
		{
			m_tapType = 1,
			m_positionType = 1
		};
		note1R.Init(firstData, this.m_copyAlpha, this.m_Depth[firstData.m_positionType], 0);
		note1R.gameObject.SetActive(false);
		// Hold state for this lane, advanced by UpdateLongTap.
		LivePractice.LogTapStep longTapStep = LivePractice.LogTapStep.eLongTapStart;
		while (moving)
		{
			JudgeResult startResult = note1.Move();
			jr = ((jr.Type != RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE) ? jr : startResult);
			soundTime = SoundManager.Instance.GetMusicTime();
			// UpdateLongTap is not called before the end note's time, so a start judgment made
			// earlier waits in jr until then. Example: with a travel time of 1.0, calls begin once
			// music time reaches 5.006.
			if (soundTime + plusTime >= this.m_longtapEndRhythmTime[0])
			{
				JudgeResult endResult = note2.Move();
				jrEnd = ((jrEnd.Type != RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE) ? jrEnd : endResult);
				this.UpdateLongTap(ref longTapStep, ref note1, jr, ref note2, ref jrEnd, longtapObj, longTapLEffect);
				// The phase ends when UpdateLongTap reaches eLongTapEnd: through a miss, an early
				// release, or the end note being judged.
				moving = (longTapStep != LivePractice.LogTapStep.eLongTapEnd);
			}
			soundTime = SoundManager.Instance.GetMusicTime();
			// From 6.506 the next phase's right start note is shown and moved, overlapping the end
			// of this hold.
			if (soundTime + plusTime >= this.m_longtapFirstRhythmTime[1])
			{
				note1R.gameObject.SetActive(true);
				note1R.Move();
			}
			longtapObj.Move();
			yield return null;
		}
		// UpdateLongTap may already have destroyed this bar; Unity's null test treats a destroyed
		// object as null.
		if (longtapObj != null && longtapObj.gameObject != null)
		{
			UnityEngine.Object.Destroy(longtapObj.gameObject);
			longtapObj = null;
		}
		// A miss on either the start or the end note fails the left phase; the prepared right
		// start note is destroyed because no further phase runs.
		if (jr.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS || jrEnd.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS)
		{
			UnityEngine.Object.Destroy(note1R.gameObject);
			observer.OnNext(LivePractice.FailureType.eLEFT_LONGTAP_FAILURE);
		}
		else
		{
			// Right-hold particle effect, set up like the left one and hidden until its start note
			// is accepted.
			GameObject longTapREffect = ObjectGenerator.SharedInstance.InstantiatePrefab(note1R.gameObject.transform.parent.gameObject, "eff_Rhythum_longtap_Particle_L");
			Vector3 longTapREffectPos = longTapLEffect.gameObject.transform.localPosition;
			longTapREffect.gameObject.transform.localPosition = new Vector3((float)((note1R.PositionType != 0) ? -100 : 100), 100f, longTapREffectPos.z);
			longTapREffect.SetActive(false);
			// New bar under the right anchor; its local x is negated after it is instantiated.
			longtapObj = ObjectGenerator.SharedInstance.InstantiatePrefab(this.m_anchor_Rhythm_listener_R, "Rhythm_Longtap_Object").GetComponent<Rhythm_Longtap_Object>();
			Vector3 pos = longtapObj.gameObject.transform.localPosition;
			longtapObj.gameObject.transform.localPosition = new Vector3(-pos.x, pos.y, pos.z);
			longtapObj.Init(note1R.gameObject);
			moving = true;
			endData = new RhythmData
			{
				m_tapType = 2,
				m_positionType = 1
			};
			LivePracticeRhythmIcon note2R = this.CreateNote();
			note2R.Init(endData, this.m_copyAlpha, this.m_Depth[endData.m_positionType], 0);
			longtapObj.SetEndNote(note2R.gameObject);
			this.m_Depth[endData.m_positionType] -= 2;
			// Start notes for the both-lanes phase, created now and kept hidden until 8.506.
			LivePracticeRhythmIcon noteR = this.CreateNote();
			firstData = new RhythmData
			{
				m_tapType = 1,
				m_positionType = 1
			};
			RhythmData firstRData = firstData;
			noteR.Init(firstRData, this.m_copyAlpha, this.m_Depth[firstRData.m_positionType], 0);
			this.m_Depth[firstRData.m_positionType] -= 2;
			noteR.gameObject.SetActive(false);
			LivePracticeRhythmIcon noteL = this.CreateNote();
			firstData = new RhythmData
			{
				m_tapType = 1
			};
			RhythmData firstLData = firstData;
			noteL.Init(firstLData, this.m_copyAlpha, this.m_Depth[firstLData.m_positionType], 0);
			this.m_Depth[firstLData.m_positionType] -= 2;
			noteL.gameObject.SetActive(false);
			JudgeResult jr1R = new JudgeResult
			{
				Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE
			};
			JudgeResult jr2R = new JudgeResult
			{
				Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE
			};
			// The shared step variable is reset for the right hold.
			longTapStep = LivePractice.LogTapStep.eLongTapStart;
			while (moving)
			{
				JudgeResult startResult = note1R.Move();
				jr1R = ((jr1R.Type != RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE) ? jr1R : startResult);
				soundTime = SoundManager.Instance.GetMusicTime();
				// The right hold's end note moves from 8.006.
				if (soundTime + plusTime >= this.m_longtapEndRhythmTime[1])
				{
					JudgeResult endResult = note2R.Move();
					jr2R = ((jr2R.Type != RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE) ? jr2R : endResult);
					this.UpdateLongTap(ref longTapStep, ref note1R, jr1R, ref note2R, ref jr2R, longtapObj, longTapREffect);
					moving = (longTapStep != LivePractice.LogTapStep.eLongTapEnd);
				}
				longtapObj.Move();
				soundTime = SoundManager.Instance.GetMusicTime();
				// From 8.506 both start notes of the last phase are shown and moved.
				if (soundTime + plusTime >= this.m_longtapFirstRhythmTime[2])
				{
					noteL.gameObject.SetActive(true);
					noteR.gameObject.SetActive(true);
					noteL.Move();
					noteR.Move();
				}
				yield return null;
			}
			if (longtapObj != null && longtapObj.gameObject != null)
			{
				UnityEngine.Object.Destroy(longtapObj.gameObject);
				longtapObj = null;
			}
			// A miss fails the right phase, and the two prepared start notes are destroyed.
			if (jr1R.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS || jr2R.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS)
			{
				UnityEngine.Object.Destroy(noteL.gameObject);
				UnityEngine.Object.Destroy(noteR.gameObject);
				observer.OnNext(LivePractice.FailureType.eRIGHT_LONGTAP_FAILURE);
			}
			else
			{
				// End notes and bars for both lanes of the final phase. Each lane's depth is
				// lowered once here and again after its end note takes its depth below.
				LivePracticeRhythmIcon noteR2 = this.CreateNote();
				this.m_Depth[firstRData.m_positionType] -= 2;
				Rhythm_Longtap_Object longtapRObj = ObjectGenerator.SharedInstance.InstantiatePrefab(this.m_anchor_Rhythm_listener_R, "Rhythm_Longtap_Object").GetComponent<Rhythm_Longtap_Object>();
				Vector3 posR = longtapRObj.gameObject.transform.localPosition;
				longtapRObj.gameObject.transform.localPosition = new Vector3(-posR.x, posR.y, posR.z);
				longtapRObj.Init(noteR.gameObject);
				LivePracticeRhythmIcon noteL2 = this.CreateNote();
				this.m_Depth[firstLData.m_positionType] -= 2;
				Rhythm_Longtap_Object longtapLObj = ObjectGenerator.SharedInstance.InstantiatePrefab(this.m_anchor_Rhythm_listener_L, "Rhythm_Longtap_Object").GetComponent<Rhythm_Longtap_Object>();
				longtapLObj.Init(noteL.gameObject);
				// Same-timing marker for the two start notes arriving together.
				Screen_LivePractice_Top component = this.m_parentObject.GetComponent<Screen_LivePractice_Top>();
				Transform script = component.GetScript<Transform>("Same");
				Same_Timing_Object sameObj = ObjectGenerator.SharedInstance.InstantiatePrefab(script.gameObject, "Same_Timing_Object").GetComponent<Same_Timing_Object>();
				sameObj.Init(noteL.gameObject, noteR.gameObject, this.m_leftRhythmListener, this.m_rightRhythmListener, this.m_Depth[firstLData.m_positionType]);
				moving = true;
				endData = new RhythmData
				{
					m_tapType = 2,
					m_positionType = 1
				};
				RhythmData endRData = endData;
				// Each end note is bound to its own lane's bar through SetEndNote.
				noteR2.Init(endRData, this.m_copyAlpha, this.m_Depth[endRData.m_positionType], 0);
				longtapRObj.SetEndNote(noteR2.gameObject);
				this.m_Depth[endRData.m_positionType] -= 2;
				endData = new RhythmData
				{
					m_tapType = 2
				};
				RhythmData endLData = endData;
				noteL2.Init(endLData, this.m_copyAlpha, this.m_Depth[endLData.m_positionType], 0);
				longtapLObj.SetEndNote(noteL2.gameObject);
				this.m_Depth[endLData.m_positionType] -= 2;
				// Four latched results: the start and end note for each lane.
				JudgeResult jrL1 = new JudgeResult
				{
					Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE
				};
				JudgeResult jrL2 = new JudgeResult
				{
					Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE
				};
				JudgeResult jrR1 = new JudgeResult
				{
					Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE
				};
				JudgeResult jrR2 = new JudgeResult
				{
					Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE
				};
				// Each lane runs its own hold state; the loop goes on until both lanes reach
				// eLongTapEnd.
				LivePractice.LogTapStep longTapRStep = LivePractice.LogTapStep.eLongTapStart;
				LivePractice.LogTapStep longTapLStep = LivePractice.LogTapStep.eLongTapStart;
				while (moving)
				{
					// These null checks are needed because UpdateLongTap nulls the note references
					// through ref and destroys the bar when a lane's hold ends.
					if (longtapRObj != null)
					{
						longtapRObj.Move();
					}
					if (noteR != null && noteR2 != null)
					{
						JudgeResult resultR1 = noteR.Move();
						jrR1 = ((jrR1.Type != RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE) ? jrR1 : resultR1);
						soundTime = SoundManager.Instance.GetMusicTime();
						// Both end notes move from 10.006.
						if (soundTime + plusTime >= this.m_longtapEndRhythmTime[2])
						{
							JudgeResult resultR2 = noteR2.Move();
							jrR2 = ((jrR2.Type != RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE) ? jrR2 : resultR2);
						}
					}
					if (longtapLObj != null)
					{
						longtapLObj.Move();
					}
					if (noteL != null && noteL2 != null)
					{
						JudgeResult resultL1 = noteL.Move();
						jrL1 = ((jrL1.Type != RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE) ? jrL1 : resultL1);
						soundTime = SoundManager.Instance.GetMusicTime();
						if (soundTime + plusTime >= this.m_longtapEndRhythmTime[2])
						{
							JudgeResult resultL2 = noteL2.Move();
							jrL2 = ((jrL2.Type != RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE) ? jrL2 : resultL2);
						}
					}
					sameObj.Move();
					// For a lane that has already ended, UpdateLongTap does nothing, since
					// eLongTapEnd has no case.
					this.UpdateLongTap(ref longTapRStep, ref noteR, jrR1, ref noteR2, ref jrR2, longtapRObj, longTapREffect);
					this.UpdateLongTap(ref longTapLStep, ref noteL, jrL1, ref noteL2, ref jrL2, longtapLObj, longTapLEffect);
					moving = (longTapRStep != LivePractice.LogTapStep.eLongTapEnd || longTapLStep != LivePractice.LogTapStep.eLongTapEnd);
					// Any miss ends the loop at once instead of waiting for the other lane.
					if (jrL1.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS || jrR1.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS || jrL2.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS || jrR2.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS)
					{
						break;
					}
					yield return null;
				}
				// Clean-up runs on every outcome. DestroyNote ignores references that
				// UpdateLongTap has already nulled.
				UnityEngine.Object.Destroy(sameObj.gameObject);
				sameObj = null;
				if (longtapRObj != null && longtapRObj.gameObject != null)
				{
					UnityEngine.Object.Destroy(longtapRObj.gameObject);
					longtapRObj = null;
				}
				if (longtapLObj != null && longtapLObj.gameObject != null)
				{
					UnityEngine.Object.Destroy(longtapLObj.gameObject);
					longtapLObj = null;
				}
				this.DestroyNote(noteR);
				noteR = null;
				this.DestroyNote(noteR2);
				noteR2 = null;
				this.DestroyNote(noteL);
				noteL = null;
				this.DestroyNote(noteL2);
				noteL2 = null;
				// The two hold effects are not in m_effectObjectList, so they are destroyed here
				// directly.
				UnityEngine.Object.Destroy(longTapREffect);
				longTapREffect = null;
				UnityEngine.Object.Destroy(longTapLEffect);
				longTapLEffect = null;
				// A miss on any of the four notes fails the simultaneous phase.
				if (jrR1.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS || jrR2.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS || jrL1.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS || jrL2.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS)
				{
					observer.OnNext(LivePractice.FailureType.eSAMETIME_LONGTAP_FAILURE);
				}
				else
				{
					SoundManager.Instance.StopOption();
					bool loopFlag = true;
					this.m_tutorial_Live_Practice.PlaySuccessAnime(delegate ()
					{
						loopFlag = false;
					});
					while (loopFlag)
					{
						yield return null;
					}
					observer.OnCompleted();
				}
			}
		}
		yield break;
	}

	/// <summary>
	/// Hold state machine for one lane, called each frame once the end note may move. The step, the
	/// notes and the end result are passed by ref: ending a hold clears the caller's note
	/// references, and an early release writes its result back to the caller.
	/// </summary>
	private void UpdateLongTap(ref LivePractice.LogTapStep longTapStep, ref LivePracticeRhythmIcon note1, JudgeResult jr1, ref LivePracticeRhythmIcon note2, ref JudgeResult jr2, Rhythm_Longtap_Object rlo, GameObject longtapeffect)
	{
		switch (longTapStep)
		{
		case LivePractice.LogTapStep.eLongTapStart:
			// In eLongTapStart the start note's result decides; NONE and any other value leave the
			// step unchanged.
			switch (jr1.Type)
			{
			// A missed start ends the hold at once and removes both notes and the bar.
			case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS:
				longTapStep = LivePractice.LogTapStep.eLongTapEnd;
				this.CreateNoteEffect(note1, jr1);
				longtapeffect.SetActive(false);
				this.DestroyNote(note1);
				note1 = null;
				this.DestroyNote(note2);
				note2 = null;
				UnityEngine.Object.Destroy(rlo.gameObject);
				break;
			// Any hit on the start shows its effect, turns the hold particles on, recolours the
			// bar and moves to eLongTapping.
			case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_BAD:
			case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_GOOD:
			case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_GREAT:
			case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_EXCELLENT:
				this.CreateNoteEffect(note1, jr1);
				longtapeffect.SetActive(true);
				rlo.SetLongTapColor();
				longTapStep = LivePractice.LogTapStep.eLongTapping;
				break;
			}
			break;
		case LivePractice.LogTapStep.eLongTapping:
			// In eLongTapping the end note's result decides.
			switch (jr2.Type)
			{
			case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS:
				longTapStep = LivePractice.LogTapStep.eLongTapEnd;
				this.CreateNoteEffect(note2, jr2);
				longtapeffect.SetActive(false);
				this.DestroyNote(note1);
				note1 = null;
				this.DestroyNote(note2);
				note2 = null;
				UnityEngine.Object.Destroy(rlo.gameObject);
				break;
			case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_BAD:
			case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_GOOD:
			case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_GREAT:
			case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_EXCELLENT:
				// A hit on the end note shows its effect, hides the particles and removes both
				// notes and the bar.
				this.CreateNoteEffect(note2, jr2);
				longtapeffect.SetActive(false);
				this.DestroyNote(note1);
				note1 = null;
				this.DestroyNote(note2);
				note2 = null;
				UnityEngine.Object.Destroy(rlo.gameObject);
				longTapStep = LivePractice.LogTapStep.eLongTapEnd;
				break;
			case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE:
				// With no judgment yet, the hold counts as released only when neither the touch
				// flag nor the PC flag for the end note's lane is set; either one keeps it alive.
				if (!UserOperation.g_longtapPressAction[note2.PositionType] && !UserOperation.g_longtapPressActionPc[note2.PositionType])
				{
					longTapStep = LivePractice.LogTapStep.eLongTapEnd;
					JudgeResult judgeResult = default(JudgeResult);
					// The release is recorded as default(JudgeResult), both in the caller's end
					// result and in the effect shown.
					jr2 = judgeResult;
					this.CreateNoteEffect(note2, judgeResult);
					longtapeffect.SetActive(false);
					this.DestroyNote(note1);
					note1 = null;
					this.DestroyNote(note2);
					note2 = null;
					UnityEngine.Object.Destroy(rlo.gameObject);
				}
				break;
			}
			break;
		}
	}

	/// <summary>
	/// SetFlickMoveMode picks the movement from the judgment, then FlickMove is called each frame
	/// until it returns true. An inactive note skips the movement; either way the observer is
	/// completed.
	/// </summary>
	private IEnumerator DoFlickMove(IObserver<int> observer, LivePracticeRhythmIcon note, JudgeResult jr)
	{
		note.SetFlickMoveMode(jr);
		if (note.gameObject.activeSelf)
		{
			while (!note.FlickMove())
			{
				yield return null;
			}
		}
		observer.OnCompleted();
		yield break;
	}

	private IEnumerator DoFlickPractice(IObserver<LivePractice.FailureType> observer)
	{
		SoundManager.Instance.PlayOption(0, false);
		float soundTime = 0f;
		float plusTime = LivePractice.g_length / LivePractice.g_speed;
		while (soundTime + plusTime < this.m_rhythmTime[0])
		{
			soundTime = SoundManager.Instance.GetMusicTime();
			yield return null;
		}
		LivePracticeRhythmIcon note = this.CreateNote();
		// Flick notes use tap type 5 for the left note, 4 for the right note and 3 for the pair.
		RhythmData rData = new RhythmData
		{
			m_tapType = 5
		};
		note.Init(rData, this.m_copyAlpha, this.m_Depth[rData.m_positionType], 0);
		this.m_Depth[rData.m_positionType] -= 2;
		bool moving = true;
		JudgeResult jr = default(JudgeResult);
		while (moving)
		{
			jr = note.Move();
			moving = LivePractice.IsNoteMoving(jr);
			yield return null;
		}
		this.CreateNoteEffect(note, jr);
		// The flick movement runs as its own coroutine, so the drill goes on without waiting for
		// it.
		Func<IObserver<int>, IEnumerator> leftFlickMove = (IObserver<int> obflick) => this.DoFlickMove(obflick, note, jr);
		Observable.FromCoroutine<int>(leftFlickMove).Subscribe(delegate (int _)
		{
			this.DestroyNote(note);
		});
		// The miss check comes after the flick movement has been started, so a missed note still
		// gets its movement.
		if (jr.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS)
		{
			observer.OnNext(LivePractice.FailureType.eLEFT_FLICK_FAILURE);
		}
		else
		{
			while (soundTime + plusTime < this.m_rhythmTime[1])
			{
				soundTime = SoundManager.Instance.GetMusicTime();
				yield return null;
			}
			note = this.CreateNote();
			rData = new RhythmData
			{
				m_tapType = 4,
				m_positionType = 1
			};
			note.Init(rData, this.m_copyAlpha, this.m_Depth[rData.m_positionType], 0);
			this.m_Depth[rData.m_positionType] -= 2;
			moving = true;
			jr = default(JudgeResult);
			while (moving)
			{
				jr = note.Move();
				moving = LivePractice.IsNoteMoving(jr);
				yield return null;
			}
			this.CreateNoteEffect(note, jr);
			Func<IObserver<int>, IEnumerator> rightFlickMove = (IObserver<int> obflick) => this.DoFlickMove(obflick, note, jr);
			Observable.FromCoroutine<int>(rightFlickMove).Subscribe(delegate (int _)
			{
				this.DestroyNote(note);
			});
			if (jr.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS)
			{
				observer.OnNext(LivePractice.FailureType.eRIGHT_FLICK_FAILURE);
			}
			else
			{
				while (soundTime + plusTime < this.m_rhythmTime[2])
				{
					soundTime = SoundManager.Instance.GetMusicTime();
					yield return null;
				}
				LivePracticeRhythmIcon note1 = this.CreateNote();
				LivePracticeRhythmIcon note2 = this.CreateNote();
				rData = new RhythmData
				{
					m_tapType = 3,
					m_positionType = 1
				};
				RhythmData rightData = rData;
				rData = new RhythmData
				{
					m_tapType = 3
				};
				RhythmData leftData = rData;
				note1.Init(rightData, this.m_copyAlpha, this.m_Depth[rightData.m_positionType], 0);
				this.m_Depth[rightData.m_positionType] -= 2;
				note2.Init(leftData, this.m_copyAlpha, this.m_Depth[leftData.m_positionType], 0);
				this.m_Depth[leftData.m_positionType] -= 2;
				Screen_LivePractice_Top component = this.m_parentObject.GetComponent<Screen_LivePractice_Top>();
				Transform script = component.GetScript<Transform>("Same");
				Same_Timing_Object sameObj = ObjectGenerator.SharedInstance.InstantiatePrefab(script.gameObject, "Same_Timing_Object").GetComponent<Same_Timing_Object>();
				sameObj.Init(note1.gameObject, note2.gameObject, this.m_leftRhythmListener, this.m_rightRhythmListener, this.m_Depth[leftData.m_positionType]);
				moving = true;
				JudgeResult jr2 = new JudgeResult
				{
					Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE
				};
				JudgeResult jr3 = new JudgeResult
				{
					Type = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE
				};
				while (moving)
				{
					JudgeResult result1 = note1.Move();
					JudgeResult result2 = note2.Move();
					sameObj.Move();
					jr2 = ((jr2.Type != RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE) ? jr2 : result1);
					jr3 = ((jr3.Type != RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE) ? jr3 : result2);
					moving = (LivePractice.IsNoteMoving(jr2) || LivePractice.IsNoteMoving(jr3));
					yield return null;
				}
				UnityEngine.Object.Destroy(sameObj.gameObject);
				sameObj = null;
				this.CreateNoteEffect(note1, jr2);
				this.CreateNoteEffect(note2, jr3);
				// Each note of the pair gets its own flick movement with its own latched result.
				Func<IObserver<int>, IEnumerator> flickMove1 = (IObserver<int> obflick) => this.DoFlickMove(obflick, note1, jr2);
				Observable.FromCoroutine<int>(flickMove1).Subscribe(delegate (int _)
				{
					this.DestroyNote(note1);
				});
				Func<IObserver<int>, IEnumerator> flickMove2 = (IObserver<int> obflick) => this.DoFlickMove(obflick, note2, jr3);
				Observable.FromCoroutine<int>(flickMove2).Subscribe(delegate (int _)
				{
					this.DestroyNote(note2);
				});
				if (jr2.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS || jr3.Type == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS)
				{
					observer.OnNext(LivePractice.FailureType.eSAMETIME_FLICK_FAILURE);
				}
				else
				{
					SoundManager.Instance.StopOption();
					bool loopFlag = true;
					this.m_tutorial_Live_Practice.PlaySuccessAnime(delegate ()
					{
						loopFlag = false;
					});
					while (loopFlag)
					{
						yield return null;
					}
					observer.OnCompleted();
				}
			}
		}
		yield break;
	}

	/// <summary>
	/// Returns null when Init has not set a parent. Otherwise it instantiates the
	/// LivePracticeRhythmIcon prefab under the parent and returns its component.
	/// </summary>
	private LivePracticeRhythmIcon CreateNote()
	{
		if (this.m_parentObject == null)
		{
			return null;
		}
		GameObject gameObject = ObjectGenerator.SharedInstance.InstantiatePrefab(this.m_parentObject, "LivePracticeRhythmIcon");
		// The clone takes the parent's layer.
		gameObject.layer = this.m_parentObject.layer;
		LivePracticeRhythmIcon component = gameObject.GetComponent<LivePracticeRhythmIcon>();
		return component;
	}

	/// <summary>
	/// Skips null references, which UpdateLongTap and the clean-up code rely on when a note has
	/// already been removed.
	/// </summary>
	private void DestroyNote(LivePracticeRhythmIcon note)
	{
		if (note != null && note.gameObject != null)
		{
			UnityEngine.Object.Destroy(note.gameObject);
		}
	}

	/// <summary>
	/// Two effects per judgment: a text prefab chosen by lane (liv_tex_L for position type 0,
	/// liv_tex_R otherwise) and a tap particle. Both share the note's parent and are stored in
	/// m_effectObjectList.
	/// </summary>
	private void CreateNoteEffect(LivePracticeRhythmIcon note, JudgeResult jr)
	{
		string message = (note.PositionType != 0) ? "liv_tex_R" : "liv_tex_L";
		GameObject textEffect = ObjectGenerator.SharedInstance.InstantiatePrefab(note.gameObject.transform.parent.gameObject, message);
		// The judgment type is passed as its int value.
		textEffect.GetComponent<JudgeTextEffectControl>().Init((int)jr.Type, 0);
		this.m_effectObjectList.Add(textEffect);
		GameObject particleEffect = ObjectGenerator.SharedInstance.InstantiatePrefab(note.gameObject.transform.parent.gameObject, "eff_Rhythum_tap_Particle");
		particleEffect.GetComponent<JudgeParticleEffectControl>().Init(jr.Type, note.PositionType, note.Type);
		this.m_effectObjectList.Add(particleEffect);
	}

	/// <summary>
	/// Builds a hold particle effect beside the note, placed like the ones in DoLongPressPractice,
	/// and stores it for DestroyEffects.
	/// </summary>
	private void CreateLogTapEffect(LivePracticeRhythmIcon note)
	{
		GameObject gameObject = ObjectGenerator.SharedInstance.InstantiatePrefab(note.gameObject.transform.parent.gameObject, "eff_Rhythum_longtap_Particle_L");
		Vector3 localPosition = gameObject.gameObject.transform.localPosition;
		gameObject.gameObject.transform.localPosition = new Vector3((float)((note.PositionType != 0) ? -100 : 100), 100f, localPosition.z);
		this.m_effectObjectList.Add(gameObject);
	}

	/// <summary>
	/// Destroys only inactive effect objects and nulls their slots. The list keeps its length, so
	/// null slots are skipped on later passes.
	/// </summary>
	private void DestroyEffects()
	{
		for (int i = 0; i < this.m_effectObjectList.Count; i++)
		{
			if (this.m_effectObjectList[i] != null)
			{
				if (!this.m_effectObjectList[i].activeSelf)
				{
					UnityEngine.Object.Destroy(this.m_effectObjectList[i]);
					this.m_effectObjectList[i] = null;
				}
			}
		}
	}

	/// <summary>
	/// Any of MISS, BAD, GOOD, GREAT or EXCELLENT means the note is judged and returns false; NONE
	/// or any other value counts as still moving.
	/// </summary>
	private static bool IsNoteMoving(JudgeResult jr)
	{
		switch (jr.Type)
		{
		case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS:
		case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_BAD:
		case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_GOOD:
		case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_GREAT:
		case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_EXCELLENT:
			return false;
		}
		return true;
	}

	/// <summary>
	/// Parses the Live/RhythmData/Option text asset. Values are separated by spaces or newlines,
	/// and '\r' is ignored. Section 0 takes 48 values, section 1 takes four, section 2 takes a
	/// temp, a speed and a rotation layout, and later tokens are parsed into a local RhythmData.
	/// </summary>
	private void Read()
	{
		// If the asset cannot be loaded, textAsset is null and the next line throws.
		TextAsset textAsset = Resources.Load("Live/RhythmData/Option") as TextAsset;
		string text = textAsset.text;
		// token starts null, and appending a char to null gives a one-character string. A
		// separator with no token before it, such as two spaces in a row, passes null to Parse,
		// which throws. The last value is read only if a separator follows it.
		string token = null;
		RhythmData rhythmData = new RhythmData();
		int index = 0;
		int section = 0;
		List<float> rotateTimes = new List<float>();
		List<float> rotateChangeTimes = new List<float>();
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (section == 0)
			{
				if (c != '\r')
				{
					if (c == ' ' || c == '\n')
					{
						switch (index)
						{
						// index counts values within the section; each case stores one value and
						// advances.
						case 0:
							GameStateManager.g_starIconSetting.getSSRea = int.Parse(token);
							token = null;
							index++;
							break;
						case 1:
							GameStateManager.g_starIconSetting.getSSNormal = int.Parse(token);
							token = null;
							index++;
							break;
						case 2:
							GameStateManager.g_starIconSetting.getSSBad = int.Parse(token);
							token = null;
							index++;
							break;
						case 3:
							GameStateManager.g_starIconSetting.getSRea = int.Parse(token);
							token = null;
							index++;
							break;
						case 4:
							GameStateManager.g_starIconSetting.getSNormal = int.Parse(token);
							token = null;
							index++;
							break;
						case 5:
							GameStateManager.g_starIconSetting.getSBad = int.Parse(token);
							token = null;
							index++;
							break;
						case 6:
							GameStateManager.g_starIconSetting.getARea = int.Parse(token);
							token = null;
							index++;
							break;
						case 7:
							GameStateManager.g_starIconSetting.getANormal = int.Parse(token);
							token = null;
							index++;
							break;
						case 8:
							GameStateManager.g_starIconSetting.getABad = int.Parse(token);
							token = null;
							index++;
							break;
						case 9:
							GameStateManager.g_starIconSetting.getBRea = int.Parse(token);
							token = null;
							index++;
							break;
						case 10:
							GameStateManager.g_starIconSetting.getBNormal = int.Parse(token);
							token = null;
							index++;
							break;
						case 11:
							GameStateManager.g_starIconSetting.getBBad = int.Parse(token);
							token = null;
							index++;
							break;
						case 12:
							GameStateManager.g_starIconSetting.getCRea = int.Parse(token);
							token = null;
							index++;
							break;
						case 13:
							GameStateManager.g_starIconSetting.getCNormal = int.Parse(token);
							token = null;
							index++;
							break;
						case 14:
							GameStateManager.g_starIconSetting.getCBad = int.Parse(token);
							token = null;
							index++;
							break;
						case 15:
							// Fractional values are parsed with the invariant culture, so '.' is
							// the decimal mark on any device.
							GameStateManager.g_starIconSetting.change_C_B_Bad_Normal = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 16:
							GameStateManager.g_starIconSetting.change_C_B_Normal_Rea = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 17:
							GameStateManager.g_starIconSetting.change_B_A_Bad_Normal = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 18:
							GameStateManager.g_starIconSetting.change_B_A_Normal_Rea = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 19:
							GameStateManager.g_starIconSetting.change_A_S_Bad_Normal = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 20:
							GameStateManager.g_starIconSetting.change_A_S_Normal_Rea = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 21:
							GameStateManager.g_starIconSetting.change_S_SS_Bad_Normal = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 22:
							GameStateManager.g_starIconSetting.change_S_SS_Normal_Rea = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 23:
							// Values 23 to 47 go to g_rhythmDefaultSetting, except value 24, which
							// is a star setting.
							GameStateManager.g_rhythmDefaultSetting.songDamage = int.Parse(token);
							token = null;
							index++;
							break;
						case 24:
							GameStateManager.g_starIconSetting.outputStar = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 25:
							GameStateManager.g_rhythmDefaultSetting.eventIconNum = int.Parse(token);
							token = null;
							index++;
							break;
						case 26:
							GameStateManager.g_rhythmDefaultSetting.tapBadOut = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 27:
							GameStateManager.g_rhythmDefaultSetting.tapGoodOut = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 28:
							GameStateManager.g_rhythmDefaultSetting.tapGreatOut = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 29:
							GameStateManager.g_rhythmDefaultSetting.tapExcellentOut = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 30:
							GameStateManager.g_rhythmDefaultSetting.tapPerfectOut = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 31:
							GameStateManager.g_rhythmDefaultSetting.tapUltimateOut = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 32:
							GameStateManager.g_rhythmDefaultSetting.tapBadIn = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 33:
							GameStateManager.g_rhythmDefaultSetting.tapGoodIn = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 34:
							GameStateManager.g_rhythmDefaultSetting.tapGreatIn = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 35:
							GameStateManager.g_rhythmDefaultSetting.tapExcellentIn = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 36:
							GameStateManager.g_rhythmDefaultSetting.tapPerfectIn = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 37:
							GameStateManager.g_rhythmDefaultSetting.tapUltimateIn = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 38:
							GameStateManager.g_rhythmDefaultSetting.colorDamage_06 = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 39:
							GameStateManager.g_rhythmDefaultSetting.colorDamage_05 = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 40:
							GameStateManager.g_rhythmDefaultSetting.colorDamage_04 = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 41:
							GameStateManager.g_rhythmDefaultSetting.colorDamage_03 = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 42:
							GameStateManager.g_rhythmDefaultSetting.colorDamage_02 = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 43:
							GameStateManager.g_rhythmDefaultSetting.colorDamage_01 = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 44:
							GameStateManager.g_rhythmDefaultSetting.colorDamage_00 = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 45:
							GameStateManager.g_rhythmDefaultSetting.vocalColor = int.Parse(token);
							token = null;
							index++;
							break;
						case 46:
							GameStateManager.g_rhythmDefaultSetting.baseColor = int.Parse(token);
							token = null;
							index++;
							break;
						case 47:
							GameStateManager.g_rhythmDefaultSetting.ainoteColor = int.Parse(token);
							// The 48th value closes section 0, and index restarts for section 1.
							token = null;
							index = 0;
							section++;
							break;
						}
					}
					else
					{
						token += c;
					}
				}
			}
			else if (section == 1)
			{
				if (c != '\r')
				{
					if (c == ' ' || c == '\n')
					{
						switch (index)
						{
						// Four score thresholds, SS first.
						case 0:
							ScoreControl.g_maxDrawScoreSS = int.Parse(token);
							token = null;
							index++;
							break;
						case 1:
							ScoreControl.g_maxDrawScoreS = int.Parse(token);
							token = null;
							index++;
							break;
						case 2:
							ScoreControl.g_maxDrawScoreA = int.Parse(token);
							token = null;
							index++;
							break;
						case 3:
							ScoreControl.g_maxDrawScoreB = int.Parse(token);
							token = null;
							index = 0;
							section++;
							break;
						}
					}
					else
					{
						token += c;
					}
				}
			}
			else if (section == 2)
			{
				if (c != '\r')
				{
					if (c == ' ' || c == '\n')
					{
						switch (index)
						{
						// The first value is stored both in the basic data and as the global
						// hoseiNum.
						case 0:
							this.m_rhythBasicData.m_temp = float.Parse(token, CultureInfo.InvariantCulture);
							GameStateManager.g_rhythmDefaultSetting.hoseiNum = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						case 1:
							this.m_rhythBasicData.m_speed = float.Parse(token, CultureInfo.InvariantCulture);
							// This also replaces the 450 set in Init.
							LivePractice.g_speed = float.Parse(token, CultureInfo.InvariantCulture);
							token = null;
							index++;
							break;
						// The third value chooses the rotation layout. A non-negative value is a
						// single rotation time: one-element arrays are made, the change time stays
						// 0, and section 3 begins. A negative value moves to index 3 to read a
						// list. Either way, oneRotateElement is set to 0.
						case 2:
						{
							float rotateTime = float.Parse(token, CultureInfo.InvariantCulture);
							GameStateManager.g_rhythmDefaultSetting.oneRotateElement = 0;
							if (rotateTime < 0f)
							{
								token = null;
								index++;
							}
							else
							{
								GameStateManager.g_rhythmDefaultSetting.oneRotateTime = new float[1];
								GameStateManager.g_rhythmDefaultSetting.oneRotateChangeTime = new float[1];
								GameStateManager.g_rhythmDefaultSetting.oneRotateTime[0] = rotateTime;
								token = null;
								index = 0;
								section++;
							}
							break;
						}
						// List mode alternates index 3 (a rotation time) and index 4 (its change
						// time). A negative rotation time ends the list and copies both lists into
						// the global arrays, so every time needs a change time after it. Example:
						// "-1 2.5 0.5 7 1 -1" gives times [2.5, 7] and change times [0.5, 1].
						case 3:
						{
							float rotateTime = float.Parse(token, CultureInfo.InvariantCulture);
							if (rotateTime < 0f)
							{
								GameStateManager.g_rhythmDefaultSetting.oneRotateTime = new float[rotateTimes.Count];
								GameStateManager.g_rhythmDefaultSetting.oneRotateChangeTime = new float[rotateTimes.Count];
								for (int j = 0; j < rotateTimes.Count; j++)
								{
									GameStateManager.g_rhythmDefaultSetting.oneRotateTime[j] = rotateTimes[j];
									GameStateManager.g_rhythmDefaultSetting.oneRotateChangeTime[j] = rotateChangeTimes[j];
								}
								token = null;
								index = 0;
								section++;
							}
							else
							{
								rotateTimes.Add(rotateTime);
								index++;
								token = null;
							}
							break;
						}
						case 4:
						{
							float item = float.Parse(token, CultureInfo.InvariantCulture);
							rotateChangeTimes.Add(item);
							index--;
							token = null;
							break;
						}
						}
					}
					else
					{
						token += c;
					}
				}
			}
			else if (c != '\r')
			{
				if (c == ' ' || c == '\n')
				{
					// Remaining tokens fill time, position type, tap type and colour type of the
					// local rhythmData in that order; after the colour type, index stays at 3.
					switch (index)
					{
					case 0:
						rhythmData.m_time = float.Parse(token, CultureInfo.InvariantCulture);
						token = null;
						index++;
						break;
					case 1:
						rhythmData.m_positionType = int.Parse(token);
						token = null;
						index++;
						break;
					case 2:
						rhythmData.m_tapType = int.Parse(token);
						token = null;
						index++;
						break;
					case 3:
						rhythmData.m_colorType = int.Parse(token);
						token = null;
						break;
					}
				}
				else
				{
					token += c;
				}
			}
		}
	}

	/// <summary>
	/// Parses Live/RhythmData/DefaultSetting with the same tokenizing as Read. The first eight
	/// values are discarded, values 9 to 24 are stored into g_rhythmDefaultSetting, and nothing
	/// after the 24th is parsed.
	/// </summary>
	private void DefaultSettingRead()
	{
		TextAsset textAsset = Resources.Load("Live/RhythmData/DefaultSetting") as TextAsset;
		string text = textAsset.text;
		string token = null;
		int index = 0;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (c != '\r')
			{
				if (c == ' ' || c == '\n')
				{
					switch (index)
					{
					// Cases 0 to 7 only discard their token.
					case 0:
						token = null;
						index++;
						break;
					case 1:
						token = null;
						index++;
						break;
					case 2:
						token = null;
						index++;
						break;
					case 3:
						token = null;
						index++;
						break;
					case 4:
						token = null;
						index++;
						break;
					case 5:
						token = null;
						index++;
						break;
					case 6:
						token = null;
						index++;
						break;
					case 7:
						token = null;
						index++;
						break;
					case 8:
						GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiUltimate = float.Parse(token, CultureInfo.InvariantCulture);
						token = null;
						index++;
						break;
					case 9:
						GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiPerfect = float.Parse(token, CultureInfo.InvariantCulture);
						token = null;
						index++;
						break;
					case 10:
						GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiExcellent = float.Parse(token, CultureInfo.InvariantCulture);
						token = null;
						index++;
						break;
					case 11:
						GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiGreat = float.Parse(token, CultureInfo.InvariantCulture);
						token = null;
						index++;
						break;
					case 12:
						GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiGood = float.Parse(token, CultureInfo.InvariantCulture);
						token = null;
						index++;
						break;
					case 13:
						GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiBad = float.Parse(token, CultureInfo.InvariantCulture);
						token = null;
						index++;
						break;
					case 14:
						GameStateManager.g_rhythmDefaultSetting.iconTypeHseiTap = float.Parse(token, CultureInfo.InvariantCulture);
						token = null;
						index++;
						break;
					case 15:
						GameStateManager.g_rhythmDefaultSetting.iconTypeHseiLongTap = float.Parse(token, CultureInfo.InvariantCulture);
						token = null;
						index++;
						break;
					case 16:
						GameStateManager.g_rhythmDefaultSetting.iconTypeHseiFlic = float.Parse(token, CultureInfo.InvariantCulture);
						token = null;
						index++;
						break;
					case 17:
						GameStateManager.g_rhythmDefaultSetting.comboHosei_0_49 = float.Parse(token, CultureInfo.InvariantCulture);
						token = null;
						index++;
						break;
					case 18:
						GameStateManager.g_rhythmDefaultSetting.comboHosei_50_99 = float.Parse(token, CultureInfo.InvariantCulture);
						token = null;
						index++;
						break;
					case 19:
						GameStateManager.g_rhythmDefaultSetting.comboHosei_100_199 = float.Parse(token, CultureInfo.InvariantCulture);
						token = null;
						index++;
						break;
					case 20:
						GameStateManager.g_rhythmDefaultSetting.comboHosei_200 = float.Parse(token, CultureInfo.InvariantCulture);
						token = null;
						index++;
						break;
					case 21:
						GameStateManager.g_rhythmDefaultSetting.prefHosei = float.Parse(token, CultureInfo.InvariantCulture);
						token = null;
						index++;
						break;
					case 22:
						GameStateManager.g_rhythmDefaultSetting.chapKeisu = float.Parse(token, CultureInfo.InvariantCulture);
						token = null;
						index++;
						break;
					case 23:
						GameStateManager.g_rhythmDefaultSetting.eventIconPoint = int.Parse(token);
						token = null;
						index++;
						break;
					}
				}
				else
				{
					token += c;
				}
			}
		}
	}

	/// <summary>
	/// Hold progress of one lane: waiting for the start note, holding, finished. UpdateLongTap only
	/// moves it forward.
	/// </summary>
	private enum LogTapStep
	{
		eLongTapStart,
		eLongTapping,
		eLongTapEnd
	}

	/// <summary>
	/// Failures reported through OnNext, three per drill (left, right, both together); each retry
	/// loop in DoPractice reacts only to its own drill's three.
	/// </summary>
	private enum FailureType
	{
		eLEFT_TAP_FAILURE,
		eRIGHT_TAP_FAILURE,
		eSAMETIME_TAP_FAILURE,
		eLEFT_FLICK_FAILURE,
		eRIGHT_FLICK_FAILURE,
		eSAMETIME_FLICK_FAILURE,
		eLEFT_LONGTAP_FAILURE,
		eRIGHT_LONGTAP_FAILURE,
		eSAMETIME_LONGTAP_FAILURE
	}
}
