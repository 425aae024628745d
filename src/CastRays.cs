/*
 * Turns held left-mouse input into paint requests, and handles nothing while paused. Each held
 * frame it casts RayCount rays from RayOrigin, spread at random inside a cone around the camera's
 * view, and keeps only hits on colliders tagged "Drawable". Each kept hit is paired with its color
 * list, and all of them go out together in one DrawEvent. The scroll wheel widens or narrows the
 * cone and announces the change, and a RayCountCollectible event adds rays. A hint toast appears
 * after 15 seconds unless the wheel has been used by then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CastRays : MonoBehaviour
{
    [SerializeField]
    private Transform RayOrigin;
    [SerializeField]
    private int RayCount = 4; // Number of rays cast per frame while scanning
    private float maxOffsetModifier = 1.0f; // Upwards limit for ray density
    private float minOffsetModifier = 0.1f; // Downwards limit for ray density
    private float offsetModifier = 0.5f; // Current modifier for ray density
    private float offsetStep = 0.25f; // Value for how quickly ray density changes
    /// <summary>
    /// Radius of the random spread disc at unit forward distance: starts at 0.25 * 0.5 = 0.125 and
    /// stays between 0.025 and 0.25 given the modifier bounds.
    /// </summary>
    private float offset; // Product of offsetStep and offsetModifier
    private float distance = 5f; // Max distance for rays
    private bool paused;
    private bool scrolled;
    private Subscription<PausePlay> subPause;
    private Subscription<ResumePlay> subResume;
    private Subscription<RayCountCollectible> subCount;

    // Start is called before the first frame update
    void Start()
    {
        scrolled = false;
        StartCoroutine(toastScrollWheelDelay());
        // The field starts at 0, so without this line every ray would go straight ahead until the
        // first scroll.
        offset = offsetStep * offsetModifier;
        subPause = EventBus.Subscribe<PausePlay>(_OnGamePause);
        subResume = EventBus.Subscribe<ResumePlay>(_OnGameResume);
        subCount = EventBus.Subscribe<RayCountCollectible>(_OnRayCountCollectiblePickup);
    }

    // Update is called once per frame
    void Update()
    {
        if (paused) { return; }
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            EventBus.Publish(new StartScan());
        }
        else if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            EventBus.Publish(new StopScan());
        }
        if (Input.GetKey(KeyCode.Mouse0))
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            List<List<Color>> hit_colors = new List<List<Color>>();
            // Copying the camera rotation lets TransformDirection below turn the local
            // forward-based target into the camera's view direction.
            RayOrigin.rotation = Camera.main.transform.rotation;
            for (int i = 0; i < RayCount; i++)
            {
                // Random points in a circle of radius offset
                Vector3 target = Vector3.forward;
                // The square root makes points uniform over the disc's area; a plain uniform
                // radius would bunch them at the centre. Example: offset 0.125 and a draw of 0.25
                // give r = 0.0625.
                float r = offset * Mathf.Sqrt(UnityEngine.Random.Range(0f, 1f));
                var theta = UnityEngine.Random.Range(0f, 1f) * 2 * Mathf.PI;
                target.x = r * Mathf.Cos(theta);
                target.y = r * Mathf.Sin(theta);
                // Target has z = 1, so the widest tilt is atan(offset), about 14 degrees at offset
                // 0.25; multiplying by distance makes the debug ray about distance long.
                Vector3 rayDir = RayOrigin.TransformDirection(target) * distance;
                if (Physics.Raycast(RayOrigin.position, rayDir, out RaycastHit hit, distance))
                {
                    Debug.DrawRay(RayOrigin.position, rayDir, Color.red);
                    // A hit and its color list are added together or not at all, so hits[i] and
                    // hit_colors[i] stay paired; DrawColors indexes the colors by the hit's index.
                    if (hit.collider.tag == "Drawable")
                    {
                        hasColor col = hit.collider.GetComponent<hasColor>();
                        if (col != null)
                        {
                            hit_colors.Add(col.getColor());
                        }
                        else
                        {
                            // The one-entry white list keeps the pairing intact when the block has
                            // no hasColor.
                            Debug.LogWarning("Hit a drawable block without a color! Defaulting to #FFFFFF.");
                            List<Color> default_color = new List<Color>();
                            default_color.Add(new Color(1, 1, 1));
                            hit_colors.Add(default_color);
                        }
                        hits.Add(hit);
                    }

                }
            }
            // Frames with no drawable hit publish nothing.
            if (hits.Count != 0)
            {
                EventBus.Publish(new DrawEvent(hits, hit_colors));
            }
        }

        // Each notch moves the modifier by 0.1, which is 0.025 of offset: scrolling down from 0.5
        // gives 0.6 and offset 0.15, and it stops at 1.0.
        if (Input.mouseScrollDelta.y < 0)
        {
            scrolled = true;
            offsetModifier = Mathf.Min(offsetModifier + 0.1f, maxOffsetModifier); // decrease ray density
            offset = offsetStep * offsetModifier;
            EventBus.Publish(new RaycastOffsetChanged(offsetModifier));
        }
        else if (Input.mouseScrollDelta.y > 0)
        {
            scrolled = true;
            offsetModifier = Mathf.Max(offsetModifier - 0.1f, minOffsetModifier); // increase ray density
            offset = offsetStep * offsetModifier;
            EventBus.Publish(new RaycastOffsetChanged(offsetModifier));
        }
    }

   // When game is paused, disable raycasts
    private void _OnGamePause(PausePlay p)
    {
        paused = true;
    }

    // When game is resumed, enable raycasts
    private void _OnGameResume(ResumePlay r)
    {
        paused = false;
    }

    // Reset paused value to false when the scene is destroyed
    void OnDestroy()
    {
        EventBus.Unsubscribe(subResume);
        EventBus.Unsubscribe(subPause);
        paused = false;
    }

    private void _OnRayCountCollectiblePickup(RayCountCollectible rcc)
    {
        // The message is built before the addition so it shows old and new counts, such as 4 to 6
        // when 2 are added.
        EventBus.Publish(new ToastRequest("Scanner strength increased from " + RayCount + " to " + (RayCount + rcc.raycastsToAdd) + "!", new Color32(255, 255, 127, 255), false, KeyCode.None));
        this.RayCount += rcc.raycastsToAdd;
    }

    private IEnumerator toastScrollWheelDelay()
    {
        // Any scroll during these 15 seconds sets scrolled and suppresses the hint.
        yield return new WaitForSeconds(15.0f);

        if (!scrolled)
        {
            EventBus.Publish(new ToastRequest("Use Scroll Wheel to change scan density", new Color32(0, 127, 255, 255), false, KeyCode.None));
        }
    }
}
