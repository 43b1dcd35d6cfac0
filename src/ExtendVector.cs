using UnityEngine;
 
/// <summary>
/// ExtendVector.
/// Extension methods for Vector2.
/// </summary>
public static class ExtendVector
{
	/// <summary>
	/// Sets the Y axis via Vector2.
	/// </summary>
	/// <param name="vector">Vector.</param>
	/// <param name="y">Y.</param>
    public static void SetY( this Vector2 vector, float y )
    {
         Vector2 temp = vector;
         temp.y = y;
         vector = temp;
    }

}
