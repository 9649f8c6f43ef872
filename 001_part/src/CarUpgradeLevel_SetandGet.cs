using UnityEngine;

/// <summary>
/// Gives the driving values of a car: its base value for each stat plus its upgrade level times
/// that stat's step. Sits on the object tagged SetterAndGetter; CarControl_MyScript and both
/// vehicle controllers read it.
/// </summary>
[System.Serializable]
public class CarUpgradeLevel_SetandGet : MonoBehaviour
{
    // Stat columns of baseValues, levelSteps and levelKeys.
    private const int ACCELERATION = 0;
    private const int SPEED = 1;
    private const int HANDLING = 2;
    private const int STEERING_ANGLE = 3;
    private const int BRAKE = 4;
    private const int TOP_HANDLING = 5;
    private const int MAX_OVERTAKE_SCORE = 6;

    // One row per car, in the order of CarControl_MyScript.getCarIndex.
    private static readonly string[] carNames = { "Dodge_Ram_SRT10", "Shelby_GT500KR_Pro_Touring", "Renault_ClioSport_V6", "Jeep_Wrangler_Rubicon", "Ceptre_ZZ650", "Fiat_500_Abarth", "Dodge_Ram_Offroad", "Cenzo_CR200", "Mitsubishi_Evolution", "Nissan_GTR", "Hummer_H1_Alpha", "VW_Golf", "Vintage_Bike", "Dodge_Charger", "BMW_Z4", "Chevrolet_Camaro_ZLR", "Chevrolet_Corvette_ZR1", "BMW_X5", "Toyota_GT86", "Nissan_370Z", "BMW_M6", "Range_Rover", "Zonvord_SS500", "Dodge_Viper_ACR", "Sports_Bike", "Maserati_Granturismo", "Audi_R8_V10", "Lamborghini_Reventon", "Koenigsegg_Agera", "McLaren_MP4_12C", "Bugatti", "Formula1" };

    // acceleration, speed, handling, steering angle, brake, top handling, max overtake score
    private static readonly int[,] baseValues = {
        { 120, 160, 1, 130, 26, 4, 100 },
        { 130, 170, 1, 140, 26, 4, 110 },
        { 125, 165, 2, 150, 26, 5, 110 },
        { 115, 155, 1, 130, 26, 4, 100 },
        { 135, 175, 2, 150, 39, 5, 120 },
        { 120, 160, 2, 160, 26, 5, 100 },
        { 125, 165, 1, 130, 26, 4, 110 },
        { 140, 180, 2, 150, 39, 5, 130 },
        { 145, 185, 2, 160, 39, 5, 130 },
        { 150, 190, 2, 160, 39, 5, 140 },
        { 130, 170, 1, 130, 26, 4, 120 },
        { 140, 180, 2, 150, 39, 5, 130 },
        { 150, 185, 3, 180, 39, 6, 140 },
        { 155, 195, 2, 150, 39, 5, 150 },
        { 155, 195, 2, 160, 39, 5, 150 },
        { 160, 200, 2, 160, 39, 5, 160 },
        { 165, 205, 2, 160, 52, 6, 160 },
        { 150, 190, 1, 140, 39, 4, 150 },
        { 160, 200, 2, 170, 52, 6, 160 },
        { 165, 205, 2, 170, 52, 6, 170 },
        { 170, 210, 2, 160, 52, 6, 170 },
        { 155, 195, 1, 140, 39, 4, 160 },
        { 175, 215, 2, 170, 52, 6, 180 },
        { 180, 220, 2, 170, 52, 6, 180 },
        { 185, 220, 3, 190, 52, 7, 190 },
        { 180, 220, 2, 170, 52, 6, 190 },
        { 185, 225, 2, 180, 52, 6, 200 },
        { 190, 230, 2, 180, 65, 7, 210 },
        { 195, 235, 3, 180, 65, 7, 220 },
        { 195, 235, 3, 180, 65, 7, 220 },
        { 200, 240, 3, 180, 65, 7, 230 },
        { 210, 250, 3, 200, 65, 8, 250 } };

    // What one upgrade level adds to each stat.
    private static readonly int[] levelSteps = { 10, 5, 1, 10, 13, 1, 10 };

    // The upgrade level of a stat is kept under "<car>" plus its key; 0 when never upgraded.
    private static readonly string[] levelKeys = { "_AccelerationLevel", "_SpeedLevel", "_HandlingLevel", "_SteeringAngleLevel", "_BrakeLevel", "_TopHandlingLevel", "_OvertakeLevel" };

    public virtual int getAcceleration(string carName)
    {
        return getValue(carName, ACCELERATION);
    }

    public virtual int getSpeed(string carName)
    {
        return getValue(carName, SPEED);
    }

    public virtual int getHandling(string carName)
    {
        return getValue(carName, HANDLING);
    }

    public virtual int getSteeringAngle(string carName)
    {
        return getValue(carName, STEERING_ANGLE);
    }

    public virtual int getBrake(string carName)
    {
        return getValue(carName, BRAKE);
    }

    public virtual int getTopHandling(string carName)
    {
        return getValue(carName, TOP_HANDLING);
    }

    public virtual int getMaxOvertakeScore(string carName)
    {
        return getValue(carName, MAX_OVERTAKE_SCORE);
    }

    /// <summary>
    /// Unknown names take the first row, as getCarIndex does.
    /// </summary>
    public virtual int getValue(string carName, int stat)
    {
        int row = System.Array.IndexOf(carNames, carName);
        if (row < 0)
            row = 0;
        return baseValues[row, stat] + (PlayerPrefs.GetInt(carName + levelKeys[stat], 0) * levelSteps[stat]);
    }
}
