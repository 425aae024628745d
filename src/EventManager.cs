using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Both lists are parallel: colors[i] holds the colour choices for hits[i], and each inner list
/// must be non-empty because one entry is picked at random.
/// </summary>
public class DrawEvent
{
    public List<RaycastHit> hits;
    public List<List<Color>> colors;
    public DrawEvent(List<RaycastHit> hits_in, List<List<Color>> color_in)
    {
        hits = hits_in;
        colors = color_in;

    }

}
/// <summary>
/// Applies a multiplier to the player's base move speed; a speed boost publishes this on every
/// physics step while the player stays inside it.
/// </summary>
public class ModifyPlayerSpeed
{
    public float newModifier;

    public ModifyPlayerSpeed(float modifier_in)
    {
        newModifier = modifier_in;
    }

}

public class ModifyPlayerJump
{
    public float newJumpModifier;
    public ModifyPlayerJump(float jump_in)
    {
        newJumpModifier = jump_in;
    }
}

/// <summary>
/// Carries no data; it is published when the player falls below the world.
/// </summary>
public class ReturnToCheckpoint
{
    public ReturnToCheckpoint(){}
}

/// <summary>
/// Carries a position and rotation for the player to return to, plus a message; lastCheckpoint
/// flags the final checkpoint.
/// </summary>
public class SetNewCheckpoint
{
    public Vector3 teleportLocation;
    public Quaternion teleportRotation;
    public string checkpointMsg;
    public bool lastCheckpoint;
    public SetNewCheckpoint(Vector3 newLoc, Quaternion newRotation, string message, bool last)
    {
        teleportLocation = newLoc;
        teleportRotation = newRotation;
        checkpointMsg = message;
        lastCheckpoint = last;
    }
}

public class ResumePlay
{
}

public class PausePlay
{
}

/*
 * ToastRequest allows scripts to request a scrolling text that appears at the bottom of the screen.
 */
public class ToastRequest
{
    public string message; // The content of the text
    public Color color; // The color of the text
    public bool waitForKey; // Whether the text should wait on the key before closing
    public KeyCode keyToWaitFor; // If waitForKey is true, the key that unlocks the text and allows it to close

    public ToastRequest(string s, Color c, bool wfk, KeyCode key)
    {
        message = s;
        color = c;
        waitForKey = wfk;
        keyToWaitFor = key;
    }

    /// <summary>
    /// Builds a default toast in green that closes by itself, without waiting for a key.
    /// </summary>
    public ToastRequest(string s)
    {
        message = s; // The content of the text
        color = new Color32(0, 255, 127, 255); // The color of the text
        waitForKey = false; // Whether the text should wait on the key before closing
        // KeyCode.None is never waited on because waitForKey is false.
        keyToWaitFor = KeyCode.None; // If waitForKey is true, the key that unlocks the text and allows it to close
    }

}

public class JumpEvent
{
    public Vector3 position;
    public JumpEvent(Vector3 position_in)
    {
        position = position_in;
    }
}

public class TrampolineEvent
{
    public Vector3 position;
    public TrampolineEvent(Vector3 position_in)
    {
        position = position_in;
    }
}

/// <summary>
/// Carries the new spread modifier for the scan, which ranges from 0.1 to 1.0.
/// </summary>
public class RaycastOffsetChanged
{
    public float newModifier;
    public RaycastOffsetChanged(float newModifier_in)
    {
        newModifier = newModifier_in;
    }
}

public class FinishedGame {}

public class QuitToMenu {}

public class RayCountCollectible
{
    public int raycastsToAdd;
    public Vector3 position;

    public RayCountCollectible(int raycasts_in, Vector3 position_in)
    {
        raycastsToAdd = raycasts_in;
        position = position_in;
    }
}

public class DotSizeCollectible
{
    public int sizeIncrease;
    public Vector3 position;

    public DotSizeCollectible(int size_in, Vector3 position_in)
    {
        sizeIncrease = size_in;
        position = position_in;
    }
}

public class StartScan {}
public class StopScan {}

public class SpawnParticles
{
    public Vector3 position;
    public Vector3 normal;
    public Color color;
    public SpawnParticles(Vector3 position_in, Vector3 normal_in, Color color_in)
    {
        position = position_in;
        normal = normal_in;
        color = color_in;
    }
}
