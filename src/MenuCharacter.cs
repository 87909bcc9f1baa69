/*
 * On a jump event the menu character leaves its parent and tweens to a fixed point in half a
 * second; a flip hit triggers MenuManager particles.
 */
using UnityEngine;

public class MenuCharacter : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
    void Onjump()
    {
        transform.parent = null;
        iTween.MoveTo(gameObject, iTween.Hash("x", -2.29f, "y", 30f, "z", 16.5f, "time", 0.5f, "easeType", iTween.EaseType.linear));
    }
    void HitParticleOnFlipHit()
    {
        MenuManager._instance.HitParticles();
    }
}
