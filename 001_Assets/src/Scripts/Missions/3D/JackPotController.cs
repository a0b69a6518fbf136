using UnityEngine;

/// <summary>
/// Holds the right and left JackPot instances and has no behaviour of its own.
/// </summary>
public class JackPotController : MonoBehaviour
{
	public JackPot JackPotR;
	public JackPot JackPotL;

	public JackPotController()
	{
	}

	// Use this for initialization
	private void Awake()
	{
	}

	// Use this for initialization
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}
}
