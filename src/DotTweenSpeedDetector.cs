/*
 * Flips a sprite so it faces the way it moves along x, and measures that motion only while the
 * sprite is on screen. Awake builds a single iterator, and the visibility callbacks stop and start
 * that same instance. Each loop pass samples 0.1 s of movement and then idles 1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DotTweenSpeedDetector : MonoBehaviour {

    private float prevPos;
    private float currVel;
    private SpriteRenderer sprite_rend;
    private IEnumerator velocityCalculator;

    public bool isSpriteFacingLeft;
	
	void Awake()
    {
        sprite_rend = GetComponent<SpriteRenderer>();
        velocityCalculator = CalcVelocity();
    }

    void OnBecameInvisible()
    {
        StopCoroutine(velocityCalculator);
    }

    void OnBecameVisible()
    {
        StartCoroutine(velocityCalculator);
    }

    IEnumerator CalcVelocity()
    {
        while (sprite_rend.isVisible)
        {
            prevPos = transform.position.x;
            yield return new WaitForSeconds(0.1f);
            // Positive when x dropped during the sample, meaning leftward motion; for example, 5.0
            // going to 4.8 gives 0.2.
            currVel = prevPos - transform.position.x;

            // Zero velocity takes the else branch, so it is treated like moving right.
            if (currVel > 0f)
            {
                if (isSpriteFacingLeft)
                {
                    sprite_rend.flipX = false;
                } else
                {
                    sprite_rend.flipX = true;
                }
            } else
            {
                if (isSpriteFacingLeft)
                {
                    sprite_rend.flipX = true;
                }
                else
                {
                    sprite_rend.flipX = false;
                }
            }


            // Facing is therefore refreshed about once every 1.1 seconds.
            yield return new WaitForSeconds(1f);
        }
    }
}
