using UnityEngine;

/// <summary>
/// PlaceholhderScript stands on each ring corner
/// </summary>
public class PlaceholderScript : MonoBehaviour
{
    //Placeholder id number
    public int PlaceholderId;
}
