using UnityEngine;

/// <summary>
/// The menu scene's manager, reached through _instance. Each page's enter animation sets
/// _currentPage, and the menu character's flip hit plays the hit particles.
/// </summary>
public class MenuManager : MonoBehaviour
{
	public static MenuManager _instance;
	public Pages _currentPage;
	public ParticleSystem hitParticle;

	void Awake()
	{
		_instance = this;
	}

	public void HitParticles()
	{
		hitParticle.Play();
	}
}
