/*
 * Counts down from startingTicks and shows each value in a Text. StartCountdown works out the tick
 * length, resets ticksRemaining and repeats Countdown until it reaches zero, when Countdown
 * cancels itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountdownTimer : MonoBehaviour {
	public int ticksPerSecond = 1;
	private float tickDuration;
	
	public int startingTicks = 5; //numTicks would be a bad name as that means something else in the update probably
	public int ticksRemaining;
	
	public Text timerDisplay;
	
	private void Awake() {
	}
	private void Countdown() {
		ticksRemaining--;
		timerDisplay.text = ticksRemaining.ToString();
		if (ticksRemaining <= 0) {
			CancelInvoke("Countdown");
		}
	}
	
	public void StartCountdown() {
		// 1.0f forces float division: 2 ticks per second gives 0.5 s, not 0.
		tickDuration = 1.0f/ticksPerSecond;
		ticksRemaining = startingTicks;
		timerDisplay.text = ticksRemaining.ToString();
		InvokeRepeating("Countdown", tickDuration, tickDuration);
	}

}
