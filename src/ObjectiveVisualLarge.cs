/*
 * Plays the large end-of-level animation for one objective. Start asks IlliObjectives whether the
 * objective was completed before. startStateAnimation then plays the already-cleared or the
 * cleared clip on the indicator's Animation, along with a numbered sound and the title text. After
 * the indicator raises onComplete, it waits 2 seconds, hides the text, shrinks the indicator to 0
 * and then raises onAnimationDone. Skip jumps straight to that ending. setIndicator must be called
 * before the animation starts.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// SetState picks RepeatlyCompleted when IlliObjectives reports the objective as completed
/// beforehand, and NewlyCompleted otherwise.
/// </summary>
public enum ObjectiveCompleteState { RepeatlyCompleted, NewlyCompleted }

public class ObjectiveVisualLarge : MonoBehaviour {

	public delegate void ObjectiveAnimationEvent ();

	public event ObjectiveAnimationEvent onAnimationDone;
	public ObjectiveCompleteState objectiveCompleteState;
	public ObjectiveLargeIndicator indicator;
	public Objective objective;
	public UnityEngine.UI.Text text;
	[HideInInspector]
	public int animationNumber = 1;
	private int _coinReward;
	private Vector3 _startScaleIndicator;
	private Animation _animation;
	/// <summary>
	/// Remembers a startStateAnimation request made before Start, so Start can run it once the
	/// state is known.
	/// </summary>
	private bool _startStateAnimation;
	
	private bool _hasStartRun = false;

	public void Awake () {
		text = GetComponentInChildren<UnityEngine.UI.Text>();
		// The title stays hidden until one of the start animations shows it.
		text.gameObject.SetActive(false);
	}
	// delayed start because objective time dependends on wasObjectiveCompletedOnForehand clears it!!!
	
	
	
	
	public void Start () {
		// Set first so that startStateAnimation, called just below, no longer returns early.
		_hasStartRun = true;
		SetState();
		if ( _startStateAnimation ) {
			startStateAnimation();
		}
		GiveReward();
	}

	public void GiveReward () {
	}

	private void SetState () {
		// Requires IlliObjectives.script to exist when Start runs.
		if ( IlliObjectives.script.wasObjectiveCompletedOnForehand(objective) ) {
			objectiveCompleteState = ObjectiveCompleteState.RepeatlyCompleted;
		}
		else {
			objectiveCompleteState = ObjectiveCompleteState.NewlyCompleted;
		}
	}
	
	public void setIndicator (ObjectiveLargeIndicator indicator) {
		this.indicator = indicator;
		_animation = indicator.GetComponent<Animation>();
	}
	
	/// <summary>
	/// Shifts every LayerSortingOrder under the indicator, and both particle renderers, by the same
	/// amount. This keeps their relative order while lifting the whole indicator. For example,
	/// children at 0 and 2 with an offset of 10 end up at 10 and 12.
	/// </summary>
	public void incSortingOrder (int sortingOrder) {
		LayerSortingOrder[] layerSortingOrders = indicator.GetComponentsInChildren<LayerSortingOrder>();
		foreach ( LayerSortingOrder layerSortingOrder in layerSortingOrders ) {
			layerSortingOrder.setSortingOrder(layerSortingOrder.sortingOrder + sortingOrder);
		}
		Renderer burstRenderer = indicator.burstParticles.GetComponent<Renderer>();
		Renderer constRenderer = indicator.constantParticles.GetComponent<Renderer>();
		burstRenderer.sortingOrder += sortingOrder;
		constRenderer.sortingOrder += sortingOrder;
	}

	public void SetReward (int reward) {
		_coinReward = reward;
	}

	public void SetTitle (string title) {
		text.text = title;
	}

	private void dispatchAnimationDone () {
		if ( onAnimationDone != null ) {
			onAnimationDone();
		}
	}

	private void onAnimationComplete () {
		// Unsubscribing first keeps a later onComplete from the same indicator from scheduling
		// another ending.
		indicator.onComplete -= onAnimationComplete;
		// Invoke finds completeAnimation by its name string, so renaming that method breaks this
		// call.
		Invoke("completeAnimation", 2);
	}

	/// <summary>
	/// Needs setIndicator to have run, because _animation comes from it.
	/// </summary>
	public void Skip () {
		// Stop scale in over time &&  Stop target tween to 1
		_animation.Stop();

		indicator.StopLineAnimation();

		// Stop background scale over
		indicator.onComplete -= onAnimationComplete;

		completeAnimation();
	}

	private void completeAnimation () {
		// Only a newly completed objective still has its shell at this point; the repeat path
		// removed it when it started.
		if ( objectiveCompleteState == ObjectiveCompleteState.NewlyCompleted ) {
			indicator.removeExplosionShell();
		}
		animateOutText();
		// dispatchAnimationDone fires when the 0.2 s shrink finishes, and that is what moves
		// ObjectivesScreen on to the next objective.
		indicator.transform.DOScale(0, 0.2f).OnComplete(dispatchAnimationDone);
	}

	public void startStateAnimation () {
		_startStateAnimation = true;
		
		// Before Start the completion state is not yet known; Start calls this again once the flag
		// is set.
		if (!_hasStartRun) return;
		
		
		switch ( objectiveCompleteState ) {
		case ObjectiveCompleteState.RepeatlyCompleted:
			startRepeatCompleteAnimation();
			break;
		case ObjectiveCompleteState.NewlyCompleted:
			startCompleteAnimation();
			break;
		}
	}

	private void animateInText () {
		text.gameObject.SetActive(true);
	}

	private void animateOutText () {
		text.gameObject.SetActive(false);
	}
	
	private string GetPitchedSoundId () {
		return "objective-complete-" + animationNumber;
	}

	public void startRepeatCompleteAnimation () {
		SoundEffects.script.play(GetPitchedSoundId());
		indicator.removeExplosionShell();
		indicator.transform.position = Vector3.zero;
		// The handler is removed again in onAnimationComplete or Skip.
		indicator.onComplete += onAnimationComplete;
		_animation.Play("objectives-already-cleared");
		animateInText();
	}

	public void startCompleteAnimation () {
		SoundEffects.script.play(GetPitchedSoundId());
		indicator.transform.position = Vector3.zero;
		indicator.onComplete += onAnimationComplete;
		_animation.Play("objectives-cleared");
		animateInText();
	}
}
