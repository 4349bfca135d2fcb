using UnityEngine;

// Only the type of GameManager._animal; nothing calls it.
public class AnimalBehavour : MonoBehaviour {
}
