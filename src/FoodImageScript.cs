/*
 * Component with an empty Start; it holds no state.
 */
using UnityEngine;

public class FoodImageScript : MonoBehaviour
{

	void Start () {}
}
