/*
 * Acts as a waypoint trigger for traffic cars: when a collider with one of five tags enters, the
 * car for that tag gets a new target chosen at random from nextTarget. Each branch looks the car
 * up again by tag, so the target goes to whatever object FindGameObjectWithTag returns for that
 * tag.
 */
using System;
using UnityEngine;

    public class TrafficScript : MonoBehaviour
    {
        //*call other aIcontrol script
        public CarAIControl CAIcontrol;

        //*call traffic vehicels for which need ai
        public GameObject traficCarAudi;
        public GameObject traficCarAudi2;
        public GameObject traficBlackCar;
        public GameObject traficCarSky;
        public GameObject traficCarSky2;
        

        //*Declare a Transform Array
        public Transform[] nextTarget ;
        private int       i;




        void Start()
        {
       
        }

        void Update()
        {
              
      
        }
    


    // * to set ai to traffic cars
        void OnTriggerEnter(Collider collider)
        {

        if (collider.gameObject.tag == "Audi")
        {
            traficCarAudi = GameObject.FindGameObjectWithTag("Audi");
            // Random.Range with int arguments excludes the upper bound, so i runs from 0 to
            // nextTarget.Length - 1; with three targets it yields 0, 1 or 2.
            i = UnityEngine.Random.Range(0, nextTarget.Length);
            // GetComponentInChildren also searches the found object itself, so the AI script may
            // sit on the root or on a child.
            traficCarAudi.GetComponentInChildren<CarAIControl>().SetTarget(nextTarget[i]);
            }

            if (collider.gameObject.tag == "Audi2")
            {
            traficCarAudi2 = GameObject.FindGameObjectWithTag("Audi2");
            i = UnityEngine.Random.Range(0, nextTarget.Length);
            traficCarAudi2.GetComponentInChildren<CarAIControl>().SetTarget(nextTarget[i]);
            }

            if (collider.gameObject.tag == "CarBlack")
            {
            traficBlackCar = GameObject.FindGameObjectWithTag("CarBlack");
            i = UnityEngine.Random.Range(0, nextTarget.Length);
            traficBlackCar.GetComponentInChildren<CarAIControl>().SetTarget(nextTarget[i]);
            }

            if (collider.gameObject.tag == "SkyCar")
            {
            traficCarSky = GameObject.FindGameObjectWithTag("SkyCar");
            i = UnityEngine.Random.Range(0, nextTarget.Length);
            traficCarSky.GetComponentInChildren<CarAIControl>().SetTarget(nextTarget[i]);
            }
            if (collider.gameObject.tag == "SkyCar2")
            {
            traficCarSky2 = GameObject.FindGameObjectWithTag("SkyCar2");
            i = UnityEngine.Random.Range(0, nextTarget.Length);
            traficCarSky2.GetComponentInChildren<CarAIControl>().SetTarget(nextTarget[i]);
            }
        }


        


    }
