using UnityEngine;

public class PortalLogic : MonoBehaviour    // Marks a portal: bouncy balls and goo pass through it
{
}
