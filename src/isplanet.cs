/*
 * Empty marker component that attachtoPlanet locates with FindObjectOfType.
 */
using UnityEngine;

public class isplanet : MonoBehaviour
{

}
