using UnityEngine;

/// <summary>
/// PlaceholderScript stands on each ring corner
/// </summary>
public class PlaceholderScript : MonoBehaviour
{
    //Placeholder id number
    public int PlaceholderId;
}
