/*
 * Static flags shared across scenes for control mode, music, pause and level outcome; the level
 * selection screen resets the pause and outcome flags before loading a level.
 */
using UnityEngine;

    public class GamePlayValues : MonoBehaviour
    {
        public static bool isSteeringControl = true;
        public static bool isButtonsControl = false;
        public static bool isAccelerometerControl = false;
        public static bool isMusicOn = true;
        public static bool isGamePaused = false;
        public static bool islevelCompleted = false;
        public static bool isLevelFailed = false;


    }
