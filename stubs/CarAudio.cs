// Stands in for the car's engine sound: nothing of it is called, so it is an empty script.
using UnityEngine;

public class CarAudio : MonoBehaviour { }
