/*
 * A per-frame numeric counter. Its value can tick up or down with time, and amounts queued by
 * SetValueToAdd are drained gradually at a computed rate. Changes made through SetValue are
 * clamped to optional bounds and pushed to CounterListener components via DataToUi. Listeners are
 * found by scanning the scene for ones whose counter field points here, and RefreshAllListeners
 * repeats that for every Counter under the app root. Update works only while the app is in
 * workingState, or in any state when that is All. A decreasing counter that reaches zero becomes
 * Elapsed and notifies the app.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Counter : MonoBehaviour
{

    public TickingMode initialTickingMode;
    public TickingMode tickingMode;
    public App.State workingState = App.State.GameInProgress;
    public string counterName;
    /// <summary>
    /// Filled by ReadListeners. Awake's Init makes it non-null before Start or DataToUi use it.
    /// </summary>
    public IList<CounterListener> listeners;

	/// <summary>
	/// SetValue only raises this, while CheckClockTick lowers it to the current whole second after
	/// sounding the alarm, so each second under alarmValue sounds once.
	/// </summary>
	private int lastSeconds;

    public float value;
    public float initialValue;
    public bool checkMaxValue;
    public float maxValue;
    public bool checkMinValue;
    public float minValue;
    public float addingTime;
	/// <summary>
	/// Rate set by SetValueToAdd from the whole pending amount; Update multiplies it by the
	/// buffered time.
	/// </summary>
	private float addingValuePerSecond;
	public float timeScale = 1;
	public float valueToAdd;
    public float alarmValue;
    /// <summary>
    /// Update gathers frame time until it reaches one of these thresholds, so values and listeners
    /// change in batches rather than every frame.
    /// </summary>
    public float addingBufferTime = 0.2f;
    public float tickingBufferTime = 0.5f;

    public AudioClip alarmSound;


    public string actionOnElapsed;

    private float bufferTime;

    public void AddToMaximum()
    {
        SetValueToAdd(maxValue, true);
    }

    public void Init()
    {
        // Creates the list once and then empties it, so ReadListeners always rebuilds from
        // nothing.
        if (listeners == null) listeners = new List<CounterListener>();
        listeners.Clear();
    }

    public void Awake()
    {
        Init();
    }

    public static void RefreshAllListeners()
    {
        App.Init();
        // The true argument includes counters on inactive objects. Clearing listeners first drops
        // their cached components before they are re-read.
        foreach (Counter counter in App.app.rootGo.GetComponentsInChildren<Counter>(true))
        {
            if (counter == null) continue;
            counter.SendClearToListeners();
            counter.ReadListeners();
            counter.DataToUi();
        }
    }

    public void ReadListeners()
    {
        Init();
        // FindObjectsOfType returns only active objects, so a listener that is inactive at this
        // moment isn't registered.
        CounterListener[] sceneListeners = FindObjectsOfType(typeof(CounterListener)) as CounterListener[];
        foreach (CounterListener listener in sceneListeners)
        {
            if (listener.counter == this)
                listeners.Add(listener);
        }
    }

    public void Start()
    {
        ReadListeners();
        DataToUi();
    }

    public int Int()
    {
        return (int)Mathf.Round(value);
    }

    public bool IsLevelTimeUsing()
    {
        return tickingMode != TickingMode.None;
    }

    #region currentratio

    public float roundedRatio()
    {
        // Rounds to one decimal, for example 0.46 becomes 0.5.
        return Mathf.Round(currentRatio() * 10f) / 10f;
    }

    public float currentRatio()
    {
        // A zero initialValue reports full rather than dividing by zero. Values above the initial
        // one cap at 1, and 15 of 60 gives 0.25.
        if (initialValue == 0) return 1;
        if (value > initialValue) return 1;
        return value / initialValue;
    }

    #endregion

    #region setvalue

    /**
     * Do not directly change on value field!
     */
    public void SetValue(float value)
    {
        this.value = value;
        // Both bounds are optional. With a minimum of 0 and a maximum of 100, SetValue(120) stores
        // 100.
        if (checkMinValue && this.value < minValue) this.value = minValue;
        if (checkMaxValue && this.value > maxValue) this.value = maxValue;

        // The parameter shadows the field here, so this compares against the unclamped argument.
        if (lastSeconds < (int)value)
        {
            lastSeconds = (int)value;
        }
        
        DataToUi();
    }

    public void SetMaximumValue()
    {
        SetValueToAdd(maxValue, true);
    }

    public void Add(float value)
    {
        SetValue(this.value + value);
    }

    public float GetValueWithValueToAdd()
    {
        return value + valueToAdd;
    }

    public void AddImmediately(float valueToAdd)
    {
        SetValue(value + valueToAdd);
    }

    public void SetValueToAdd(float valueToAdd, bool withReset = false)
    {
        SetValueToAdd(valueToAdd, withReset, addingTime);
    }

    /// <summary>
    /// withReset replaces the pending amount; otherwise it accumulates. The rate comes from the
    /// whole pending amount, so with 10 pending, adding 5 over 1 s drains all 15 at 15 per second.
    /// </summary>
    public void SetValueToAdd(float valueToAdd, bool withReset, float addingTime)
    {
        if (withReset)
        {
            this.valueToAdd = valueToAdd;
        }
        else
        {
            this.valueToAdd += valueToAdd;
        }
        // A zero addingTime gives a huge rate, so the next Update applies the whole pending amount
        // at once.
        if (addingTime == 0)
        { 
            addingValuePerSecond = 100000000;
        }
        else
        {
            addingValuePerSecond = this.valueToAdd / addingTime;
        }
    }
	#endregion

	#region reset and restart

	public void Restart()
    {
        // Restores both the starting value and the starting mode, which also leaves Elapsed.
        SetValue(initialValue);
        tickingMode = initialTickingMode;
    }


    #endregion

    #region update
    public void Update()
    {
        // Nothing to do when the counter is neither ticking nor draining a pending amount.
        if (!IsTicking() && valueToAdd == 0)
            return;

        if (tickingMode == TickingMode.Paused)
            return;

        // Early returns happen before bufferTime grows, so paused frames and frames in other app
        // states are never counted.
        if (workingState != App.State.All && App.app.state != workingState)
            return;

        bufferTime += Time.deltaTime;

        // A positive pending amount waits for addingBufferTime. Negative amounts and pure ticking
        // wait for tickingBufferTime.
        if (valueToAdd > 0)
        {
            if (bufferTime < addingBufferTime) return;
        }
        else
        {
            if (bufferTime < tickingBufferTime) return;
        }

        if (valueToAdd != 0)
        {
            // With a rate of 15 per second and 0.2 s buffered, this step adds 3. Once the
            // remainder is smaller than a step, it is added in full and the total is rounded, so
            // no fractional leftover lingers.
            float currentValueToAdd = bufferTime * addingValuePerSecond;
            if (Mathf.Abs(valueToAdd) < Mathf.Abs(currentValueToAdd))
            {
                SetValue(Mathf.Round(value + valueToAdd));
                valueToAdd = 0;
            }
            else
            {
                SetValue(value + currentValueToAdd);
                valueToAdd -= currentValueToAdd;
            }
        }

        if (IsTicking())
		{
			// timeScale stretches real time, so 2 makes the counter move two units per second.
			float tickedTime = bufferTime * timeScale;

			if (tickingMode == TickingMode.IncreasingByTime)
            {
                SetValue(value + tickedTime);
            }
            else
            {
                // Decreasing writes the field directly, bypassing SetValue's clamping and
                // lastSeconds update. CheckElapsed below floors it at zero.
                value -= tickedTime;
            }
        }


        // Each buffered interval is applied once, then the refreshes and checks run on the new
        // value.
        bufferTime = 0;
        DataToUi();
        CheckClockTick();
        // CheckClockTick runs first because CheckElapsed may switch the mode to Elapsed, after
        // which neither check acts.
        CheckElapsed();
    }

	#endregion

	#region worker


	public void SendClearToListeners()
    {
        if (listeners == null) return;
        foreach (CounterListener component in listeners)
        {
            component.Clear();
        }
    }

    public void DataToUi()
    {
        foreach (CounterListener component in listeners)
        {
            component.DataToUi(this);
        }
    }

    public void CheckElapsed()
    {
        if (tickingMode != TickingMode.DecreasingByTime)
            return;

        if (value <= 0)
        {
            value = 0;
            // Leaving DecreasingByTime stops ticking, so IsTicking and the checks ignore this
            // counter until Restart or StartActionCountdown.
            tickingMode = TickingMode.Elapsed;
            OnElapsed();
        }
    }

    public void OnElapsed()
    {
        if (actionOnElapsed != String.Empty)
        {
            App.app.OnTimerElapsed(this);
        }
    }

    public bool IsTicking()
    {
        return (tickingMode == TickingMode.IncreasingByTime || tickingMode == TickingMode.DecreasingByTime);
    }

    public void CheckClockTick()
    {
        if (tickingMode != TickingMode.DecreasingByTime)
            return;

        float value = this.value;
        // The alarm needs a positive alarmValue, a value above zero and a new whole second. With
        // alarmValue 5 it sounds once in each of the bands from 5 down to just above 0, and only
        // when alarmSound is set.
        bool alarmActive = alarmValue > 0 && value <= alarmValue && value > 0 && lastSeconds != (int)value;
        if (alarmSound != null)
        {
            if (alarmActive)
            {
                lastSeconds = (int)value;
                App.app.audio.PlayOneShot(alarmSound);
            }
        }
    }


    #endregion

    public bool IsElapsed()
    {
        return tickingMode == TickingMode.Elapsed;
    }

    public int GetTenths()
    {
        // Tenths digit, so 12.37 gives 123 % 10 = 3.
        return ((int)(value * 10)) % 10;
    }

    public enum TickingMode
    {
        None,
        Paused,
        Elapsed,
        DecreasingByTime,
        IncreasingByTime
    }

    public int GetSeconds()
    {
        return (int)value;
    }

    internal float Hours()
    {
        return value / 3600;
    }

    internal float Minutes()
    {
        return value / 60;
    }

    internal void StartActionCountdown(string action, float time)
    {
        actionOnElapsed = action;
        tickingMode = TickingMode.DecreasingByTime;
        // Writes value directly. Listeners see it on the next Update batch, and lastSeconds is
        // left as it was.
        value = time;
    }
}
