/*
 * Collects the Light components of objects tagged "Light" at start, then toggles each one on or
 * off every tenth of a second so they blink.
 */
using UnityEngine;

    public class LightsController : MonoBehaviour
    {
        [SerializeField] private Light [] _lights = new Light[2];

        void Start ()
        {
       

            GameObject []light = GameObject.FindGameObjectsWithTag("Light");
        for(int i=0;i<light.Length;i++){
            _lights[i] = light[i].GetComponent<Light>();
        }


            // The first blink runs 0.01 s after Start, then every 0.1 s.
            InvokeRepeating("Blink",0.01f,0.1f);

        }
    
        // Update is called once per frame
        void Update ()
        {
            
        }

        void Blink()
        {
            foreach (var lightt in _lights)
            {
                lightt.enabled = !lightt.enabled;
            }

        }
    }
