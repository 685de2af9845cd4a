/*
 * Keeps the list of active power-ups for the whole game and advances their timers each frame. The
 * first instance becomes the static singleton and survives scene loads, while later copies destroy
 * their own component. Activating a power-up resets its timer and calls its started method.
 * Stopping one calls stopped, removes it and can raise the manager's stop event. Every power-up
 * stops when a level loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PowerUpsManager : MonoBehaviour
{
    // singleton
    public static PowerUpsManager script;

    public PowerUp immortal;
    public PowerUp distantPickup;
    public PowerUp coinsx2;

    private List<PowerUp> _activePowerUps = new List<PowerUp>();
    public event PowerUpEvent onPowerUpActivated;
    public event PowerUpEvent onPowerUpStopped;
    public delegate void PowerUpEvent(PowerUp type);

    public void Awake() {
        if (script == null) {
            script = this;
            DontDestroyOnLoad(this);
        } else {
            Destroy(this);
        }
    }

    public float getCoinsMultiplier() {
        if (isPowerUpActive(coinsx2)) {
            return 2;
        }

        return 1;
    }

    public void OnLevelWasLoaded() {
        stopAllPowerUps();
    }

    public void Update() {
        // update active power-ups
        int numActive = _activePowerUps.Count;
        PowerUp powerUp;
        for (int i = 0; i < numActive; i++) {
            powerUp = _activePowerUps[i];
            // A duration of -1 means no time limit, so the power-up stays until it is stopped
            // explicitly.
            if (powerUp.duration == -1) {
                continue;
		    }
            powerUp.activeTime += Time.deltaTime;
            if (powerUp.activeTime >= powerUp.duration) {
                // remove power-up
                stopActivePowerUp(powerUp);
                // Removal shifts the next entry into index i, so i and the count step back; with
                // three active and the first expiring, the loop next reads the former second entry
                // at index 0.
                i--;
                numActive--;
            }
        }
    }

    public void activatePowerUp(PowerUp type, Vector2? coinsPos = null) {
        // A power-up that is already active is ignored, so its timer is not reset.
        if (_activePowerUps.IndexOf(type) != -1) {
            return;
        }
        type.activeTime = 0;
        type.started();

        _activePowerUps.Add(type);
        if (onPowerUpActivated != null) {
            onPowerUpActivated(type);
        }
    }

    public List<PowerUp> getActivePowerUps() {
        return _activePowerUps;
    }

    public void stopAllPowerUps() {
        while (_activePowerUps.Count > 0) {
            stopActivePowerUp(_activePowerUps[0], true);
        }
    }

    public void stopActivePowerUp(PowerUp type, bool dispatchStop = true) {
        int index = _activePowerUps.IndexOf(type);
        if (index == -1) {
            return;
        }
        PowerUp powerUp = _activePowerUps[index];
        powerUp.stopped();

        _activePowerUps.RemoveAt(index);
        if (dispatchStop && onPowerUpStopped != null) {
            onPowerUpStopped(powerUp);
        }
    }

    public bool isPowerUpActive(PowerUp target) {
        return _activePowerUps.IndexOf(target) != -1;
    }

}
