using UnityEngine;
 
/// <summary>
/// ExtendVector.
/// Extension methods for Vector2.
/// </summary>
public static class ExtendVector
{
	/// <summary>
	/// Sets the Y axis of the caller's Vector2.
	/// </summary>
	/// <param name="vector">Vector.</param>
	/// <param name="y">Y.</param>
    public static void SetY( this ref Vector2 vector, float y )
    {
         vector.y = y;
    }

}
