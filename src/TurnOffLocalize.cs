/*
 * Declares a component whose only state is a private flag named done.
 */
using System;
using UnityEngine;

[Serializable]
public class TurnOffLocalize : MonoBehaviour
{
    bool done;
}
