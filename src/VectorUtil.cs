/*
 * Static helpers that overwrite or offset a single component of a Transform's world position,
 * local position, Euler angles or local scale, reading the other components back from the
 * Transform. Each helper first fills the shared static vector and then assigns it. The zero
 * helpers just call the matching setter with 0. Because every call rewrites vector, its contents
 * mean only what the latest call put there.
 */
using UnityEngine;

public class VectorUtil : MonoBehaviour
{
 public enum TYPE
 {
  x,
  y,
  z
 };

 /// <summary>
 /// Scratch value shared by all helpers; each call sets all three components before use, so nothing
 /// from a previous call leaks into the next.
 /// </summary>
 public static Vector3 vector = Vector3.zero;

 /// <summary>
 /// Uniform 2D scale with z fixed at 1, e.g. scale2D(2) returns (2, 2, 1); since Vector3 is a
 /// struct, the caller receives a copy.
 /// </summary>
 public static Vector3 scale2D(float value)
 {
  vector.x = value;
  vector.y = value;
  vector.z = 1;
  return vector;
 }

 /// <summary>
 /// Keeps the current world z, so position2D(t, 1, 2) on an object at z 5 ends at (1, 2, 5).
 /// </summary>
 public static void position2D(Transform obj, float x, float y)
 {
  vector.x = x;
  vector.y = y;
  vector.z = obj.transform.position.z;
  obj.transform.position = vector;
 }
 public static void localPosition2D(Transform obj, float x, float y)
 {
  vector.x = x;
  vector.y = y;
  vector.z = obj.transform.localPosition.z;
  obj.transform.localPosition = vector;
 }

 // transform position
 public static void x(Transform obj, float value)
 {
  // Components not being set are read back from the current position, so only x changes.
  vector.x = value;
  vector.y = obj.transform.position.y;
  vector.z = obj.transform.position.z;
  obj.transform.position = vector;
 }
 public static void addx(Transform obj, float value)
 {
  // Offsets rather than sets, e.g. from (3, 4, 0) addx(t, 2) moves to (5, 4, 0).
  vector.x = obj.transform.position.x + value;
  vector.y = obj.transform.position.y;
  vector.z = obj.transform.position.z;
  obj.transform.position = vector;
 }
 public static void y(Transform obj, float value)
 {
  vector.x = obj.transform.position.x;
  vector.y = value;
  vector.z = obj.transform.position.z;
  obj.transform.position = vector;
 }
 public static void addy(Transform obj, float value)
 {
  vector.x = obj.transform.position.x;
  vector.y = obj.transform.position.y + value;
  vector.z = obj.transform.position.z;
  obj.transform.position = vector;
 }
 public static void z(Transform obj, float value)
 {
  vector.x = obj.transform.position.x;
  vector.y = obj.transform.position.y;
  vector.z = value;
  obj.transform.position = vector;
 }
 public static void addz(Transform obj, float value)
 {
  vector.x = obj.transform.position.x;
  vector.y = obj.transform.position.y;
  vector.z = obj.transform.position.z + value;
  obj.transform.position = vector;
 }
 public static void rotateAddZ( Transform obj, float value )
 {
  vector.x = 0;
  vector.y = 0;
  vector.z = value;
  // Rotate defaults to the object's own axes and adds to the current rotation, so value is an
  // increment in degrees about local z.
  obj.transform.Rotate( vector );
	}
 public static void localEulerAnglesz(Transform obj, float value)
 {
  vector.x = obj.transform.localEulerAngles.x;
  vector.y = obj.transform.localEulerAngles.y;
  vector.z = value;
  obj.transform.localEulerAngles = vector;
 }
 public static void localEulerAnglesAddz(Transform obj, float value)
 {
  vector.x = obj.transform.localEulerAngles.x;
  vector.y = obj.transform.localEulerAngles.y;
  // Reads z back from localEulerAngles, which Unity reports in 0 to 360, e.g. 350 plus 20 writes
  // 370, the same orientation as 10.
  vector.z = obj.transform.localEulerAngles.z + value;
  obj.transform.localEulerAngles = vector;
 }

 public static void rotatey( Transform obj, float value )
 {
  // Works on world eulerAngles, unlike the local angle helpers, and sets y outright.
  vector.x = obj.transform.eulerAngles.x;
  vector.y = value;
  vector.z = obj.transform.eulerAngles.z;
  obj.transform.eulerAngles = vector;
	}

 // transform localPosition
 public static void addlocalx(Transform obj, float value)
 {
  // Offsets are in parent space, so under a scaled or rotated parent the world shift is not value.
  vector.x = obj.transform.localPosition.x + value;
  vector.y = obj.transform.localPosition.y;
  vector.z = obj.transform.localPosition.z;
  obj.transform.localPosition = vector;
 }
 public static void addlocaly(Transform obj, float value)
 {
  vector.x = obj.transform.localPosition.x;
  vector.y = obj.transform.localPosition.y + value;
  vector.z = obj.transform.localPosition.z;
  obj.transform.localPosition = vector;
 }
 public static void addlocalz(Transform obj, float value)
 {
  vector.x = obj.transform.localPosition.x;
  vector.y = obj.transform.localPosition.y;
  vector.z = obj.transform.localPosition.z + value;
  obj.transform.localPosition = vector;
 }
 public static void localx(Transform obj, float value)
 {
  vector.x = value;
  vector.y = obj.transform.localPosition.y;
  vector.z = obj.transform.localPosition.z;
  obj.transform.localPosition = vector;
 }
 public static void localy(Transform obj, float value)
 {
  vector.x = obj.transform.localPosition.x;
  vector.y = value;
  vector.z = obj.transform.localPosition.z;
  obj.transform.localPosition = vector;
 }
 public static void localz(Transform obj, float value)
 {
  vector.x = obj.transform.localPosition.x;
  vector.y = obj.transform.localPosition.y;
  vector.z = value;
  obj.transform.localPosition = vector;
 }
 public static void zero(Transform obj)
 {
  // Moves to the world origin, whereas localZero moves onto the parent's origin.
  vector.x = 0;
  vector.y = 0;
  vector.z = 0;
  obj.transform.position = vector;
 }
 public static void localZero(Transform obj)
 {
  vector.x = 0;
  vector.y = 0;
  vector.z = 0;
  obj.transform.localPosition = vector;
 }
 public static void zeroX(Transform obj)
 {
  x(obj, 0);
 }
 public static void zeroY(Transform obj)
 {
  y(obj, 0);
 }
 public static void zeroZ(Transform obj)
 {
  z(obj, 0);
 }
 public static void localZeroX(Transform obj)
 {
  localx(obj, 0);
 }
 public static void localZeroY(Transform obj)
 {
  localy(obj, 0);
 }
 public static void localZeroZ(Transform obj)
 {
  localz(obj, 0);
 }
 // transform localScale
 public static void scaleX(Transform obj, float value)
 {
  // Scale setters change localScale only, e.g. scaleX(t, 2) on (1, 3, 1) gives (2, 3, 1).
  vector.x = value;
  vector.y = obj.transform.localScale.y;
  vector.z = obj.transform.localScale.z;
  obj.transform.localScale = vector;
 }
 public static void scaleY(Transform obj, float value)
 {
  vector.x = obj.transform.localScale.x;
  vector.y = value;
  vector.z = obj.transform.localScale.z;
  obj.transform.localScale = vector;
 }
 public static void scaleZ(Transform obj, float value)
 {
  vector.x = obj.transform.localScale.x;
  vector.y = obj.transform.localScale.y;
  vector.z = value;
  obj.transform.localScale = vector;
 }
}
