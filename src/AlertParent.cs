using System;
using UnityEngine;

/// <summary>
/// Handlers of the NGUI unlock and purchase dialogs that MenuMission opens for a locked plane.
/// Each one closes the dialog and tells the menu, which enables its buttons again.
/// </summary>
[Serializable]
public class AlertParent : MonoBehaviour
{
    public int planeIndex;

    public MenuMission menuMission;

    /// <summary>
    /// A coin lock with enough coins pays the cost, saves the balance and opens the plane.
    /// </summary>
    public virtual void Unlock()
    {
        if (Locks.GetLockType(planeIndex) == LockType.Normal && Locks.coins >= Locks.planeCoinCost[planeIndex])
        {
            Locks.coins = Locks.coins - Locks.planeCoinCost[planeIndex];
            PlayerPrefs.SetInt("coins", Locks.coins);
            ((Locks)GameObject.Find("Locks").GetComponent(typeof(Locks))).unlockPlane(planeIndex);
        }
        Close();
    }

    /// <summary>
    /// Asks the store for the plane; only a paid answer opens it.
    /// </summary>
    public virtual void Purchase()
    {
        ((Locks)GameObject.Find("Locks").GetComponent(typeof(Locks))).Purchase("plane" + planeIndex);
        Close();
    }

    public virtual void Cancel()
    {
        Close();
    }

    public virtual void Close()
    {
        menuMission.unlockPlaneAlert.SetActive(false);
        menuMission.purchasePlaneAlert.SetActive(false);
        menuMission.OnAlertClose();
    }

    public virtual void Main()
    {
    }
}
