using UnityEngine;

/// <summary>
/// A thief car's health, starting at the level's thief health, shown on its health bar.
/// </summary>
public class EnemyHealth : MonoBehaviour
{
	public UISprite healthBar;
	public float thiefCarCurrentHealth;
	public bool isDestroyed;

	void Start ()
	{
		thiefCarCurrentHealth = LevelHandler.thiefCarHealth;
	}

	public void UpdateHealth (float fraction)
	{
		healthBar.fillAmount = fraction;
	}
}
