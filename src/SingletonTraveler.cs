/*
 * The static flag records that the first instance exists, so that instance survives scene loads
 * and later copies destroy themselves in Awake.
 */
using UnityEngine;

public class SingletonTraveler : MonoBehaviour
{
   public static bool created = false;

   void Awake()
   {
      if (created)
      {
         Destroy(this.gameObject);
      }
      else
      {
         created = true;
         DontDestroyOnLoad(this.gameObject);
      }
   }
}
