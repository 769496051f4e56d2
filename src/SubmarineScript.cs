/*
 * Moves this object forward at velocity units per second. Once Float is called, velocity is set to
 * zero again every frame, so the object stays still.
 */
using UnityEngine;

public class SubmarineScript : MonoBehaviour
{

    Transform submarine;
    public float velocity = 10;
    bool floatSurface; 
    void Start()
    {
        submarine = transform;
    }

    void Update()
    {
        submarine.Translate(Vector3.forward * Time.deltaTime * velocity);
       if(floatSurface) { 
            Float();
        }
    }

   public void Float()
    {
         floatSurface = true;
         velocity = 0;
    }
}
