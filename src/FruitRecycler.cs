using UnityEngine;

/// <summary>
/// Catches fruit that reach it uncaught.
/// </summary>
public class FruitRecycler : MonoBehaviour
{
	private const string FruitTag = "MinigameFruit";

	public EffectController effectController;

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == FruitTag)
		{
			var property = other.gameObject.GetComponent<FruitProperty>();
			if (property != null)
			{
				// Only a non-bomb fruit during Play costs a life. Every fruit still breaks, and
				// every tagged object is destroyed.
				if(FruitCatcherController.Instance.GetState() == FruitCatcherController.eGameState.Play &&
					property.type != FruitType.Bomb)
				{
					FruitCatcherController.Instance.CurrentLife--;
					FruitCatcherController.Instance.uiController.SetLife(FruitCatcherController.Instance.CurrentLife);
					FruitCatcherController.Instance.SceneSoundPlayer.Play("MG2_DropFruit");
				}

				effectController.transform.position = other.transform.position;
				effectController.Play(property.fxBreakColor);
			}

			Destroy(other.gameObject);
		}
	}
}
