/*
 * Exposes a public method that fires the inspector-assigned UnityEvent ue.
 */
using UnityEngine;
using UnityEngine.Events;

public class unityevent : MonoBehaviour
{
   public UnityEvent ue;
   
   public void callUE()
   {
      ue.Invoke();
   }
}
