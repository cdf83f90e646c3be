/*
 * Models one flight-data log record whose layout depends on a device ID and a layout version, and
 * turns its raw integer fields into scaled numbers, unpacked bit flags and a line of text. A
 * static table maps each device ID to an array of version slots, and each slot holds an ordered
 * list of field names. The constructor passes the list for Global.Informations.DeviceID and the
 * requested version to the LogStructs base. If that slot is empty, it picks the nearest lower
 * filled slot instead. The two-argument constructor then hands the raw bytes to the inherited
 * Parse. Read-only properties scale or unpack the private fields, and LogTitleForUser and
 * LogDataForUser produce a header and a row of 73 space-separated columns that match by position.
 */
using System.Collections.Generic;

using Norremex.Logger;

namespace Norremex.Logger.Struct
{
    /// <summary>
    /// This class never assigns the raw fields itself, apart from allocating heliOutput, so they
    /// read as zero unless base-class code such as the Parse call reached through the second
    /// constructor sets them. The public properties read those fields.
    /// </summary>
    public class LogFlightData : LogStructs
    {
        /// <summary>
        /// Keyed by device ID byte, with each value indexed by layout version. This static member
        /// has the same name as the base's FieldOrder, so inside this class the bare name means
        /// this table and the base's list must be reached through base.FieldOrder.
        /// </summary>
        private static Dictionary<byte, string[][]> FieldOrder = new Dictionary<byte, string[][]>();

        /// <summary>
        /// Runs once, before the class is first used, so every instance reads the same fully built
        /// table. Only device IDs 128, 143 and 144 get entries, so building a record while
        /// Global.Informations.DeviceID holds any other value throws KeyNotFoundException while the
        /// base constructor argument is being evaluated.
        /// </summary>
        static LogFlightData()
        {
            // There are 100 slots, so versions 0 to 99 can be looked up. Any slot not assigned
            // below stays null, and that null is what starts the fallback search in the
            // constructor. For device 128, slots 0 to 7 are filled.
            FieldOrder[128] = new string[100][];
            // Slot 0 is an empty list rather than null, so the constructor's downward search
            // always stops here at the latest. A version with no filled slot at or below it ends
            // up with no field names at all.
            FieldOrder[128][0] = new string[] { };
            // This is device 128's version 1 layout. Each string is spelled exactly like one of
            // the private fields declared below, and heliOutput names the whole eight-element
            // array as a single entry.
            FieldOrder[128][1] = new string[]
        {
            "psi", "theta", "phi",
            "longitude", "latitude", "altitude", "speed", "velZ", "voltage", "voltage2", "voltage3", "current", "systemVoltage", "systemTemperature",
            "gpsInfoBits", "flightModeBits1", "flightModeBits2", "flightModeBits3", "flightModeBits4",
            "gyroX", "gyroY", "gyroZ",
            "accelX", "accelY", "accelZ",
            "magnetX", "magnetY", "magnetZ",

            "ms5607_P",
            "cmd_CH1", "cmd_CH2", "cmd_CH3", "cmd_CH4", "cmd_CH5", "cmd_CH6", "cmd_CH7", "cmd_CH8", 
            "cmd_CameraTrigger", "cmd_PesticideTrigger", "cmd_Servo6", "cmd_Servo7", "cmd_Servo8",
            "ref_P", "ref_Q", "ref_R", "ref_Phi", "ref_Theta", "ref_Psi",
            "ref_VelX", "ref_VelY", "ref_VelZ", 
            "ref_PosN", "ref_PosE", "ref_PosU",
            "ref_PosX", "ref_PosY", "ref_AccZ",
            "sensor_VelX", "sensor_VelY", 
            "sensor_PosN", "sensor_PosE", 
            "sensor_PosX", "sensor_PosY", "sensor_AccZ",
            "ctrl_P", "ctrl_Q", "ctrl_R", 
            "servo_S1", "servo_S2", "servo_S3", "servo_S4", "servo_S5", "servo_S6", "servo_S7", "servo_S8", 
            "heliOutput",
            "gpsTOW", 

            "cruiseInfoBits", "waypointLatitude", "waypointLongitude", "waypointHeight", "waypointSeq",
            "hmc5883L_Error", "ms5607_Error", 
            "externalHeight", "externalHeightFreq", "sensorError",
            "ms5607_D1", "ms5607_D2", 
            "gyroX2", "gyroY2", "gyroZ2", 
            "baroAltitude", "gpsAltitude", "gpsFreq", "hmc5883L_Freq", "gpsUART_PacketError",
            "takeOffInfo", "rpm", "rcvFreq"
        };
            // Same as version 1 with rpm2 appended. Each later layout for device 128 repeats the
            // previous one and only adds names at the tail, so every earlier position keeps its
            // index across versions.
            FieldOrder[128][2] = new string[]
        {
            "psi", "theta", "phi",
            "longitude", "latitude", "altitude", "speed", "velZ", "voltage", "voltage2", "voltage3", "current", "systemVoltage", "systemTemperature",
            "gpsInfoBits", "flightModeBits1", "flightModeBits2", "flightModeBits3", "flightModeBits4",
            "gyroX", "gyroY", "gyroZ",
            "accelX", "accelY", "accelZ",
            "magnetX", "magnetY", "magnetZ",

            "ms5607_P",
            "cmd_CH1", "cmd_CH2", "cmd_CH3", "cmd_CH4", "cmd_CH5", "cmd_CH6", "cmd_CH7", "cmd_CH8", 
            "cmd_CameraTrigger", "cmd_PesticideTrigger", "cmd_Servo6", "cmd_Servo7", "cmd_Servo8",
            "ref_P", "ref_Q", "ref_R", "ref_Phi", "ref_Theta", "ref_Psi",
            "ref_VelX", "ref_VelY", "ref_VelZ", 
            "ref_PosN", "ref_PosE", "ref_PosU",
            "ref_PosX", "ref_PosY", "ref_AccZ",
            "sensor_VelX", "sensor_VelY", 
            "sensor_PosN", "sensor_PosE", 
            "sensor_PosX", "sensor_PosY", "sensor_AccZ",
            "ctrl_P", "ctrl_Q", "ctrl_R", 
            "servo_S1", "servo_S2", "servo_S3", "servo_S4", "servo_S5", "servo_S6", "servo_S7", "servo_S8", 
            "heliOutput",
            "gpsTOW", 

            "cruiseInfoBits", "waypointLatitude", "waypointLongitude", "waypointHeight", "waypointSeq",
            "hmc5883L_Error", "ms5607_Error", 
            "externalHeight", "externalHeightFreq", "sensorError",
            "ms5607_D1", "ms5607_D2", 
            "gyroX2", "gyroY2", "gyroZ2", 
            "baroAltitude", "gpsAltitude", "gpsFreq", "hmc5883L_Freq", "gpsUART_PacketError",
            "takeOffInfo", "rpm", "rcvFreq",
            "rpm2"
        };
            // Appends powerFreq, velX_I_effort, velY_I_effort, velZ_I_effort and the two CAN error
            // counters to version 2.
            FieldOrder[128][3] = new string[]
        {
            "psi", "theta", "phi",
            "longitude", "latitude", "altitude", "speed", "velZ", "voltage", "voltage2", "voltage3", "current", "systemVoltage", "systemTemperature",
            "gpsInfoBits", "flightModeBits1", "flightModeBits2", "flightModeBits3", "flightModeBits4",
            "gyroX", "gyroY", "gyroZ",
            "accelX", "accelY", "accelZ",
            "magnetX", "magnetY", "magnetZ",

            "ms5607_P",
            "cmd_CH1", "cmd_CH2", "cmd_CH3", "cmd_CH4", "cmd_CH5", "cmd_CH6", "cmd_CH7", "cmd_CH8", 
            "cmd_CameraTrigger", "cmd_PesticideTrigger", "cmd_Servo6", "cmd_Servo7", "cmd_Servo8",
            "ref_P", "ref_Q", "ref_R", "ref_Phi", "ref_Theta", "ref_Psi",
            "ref_VelX", "ref_VelY", "ref_VelZ", 
            "ref_PosN", "ref_PosE", "ref_PosU",
            "ref_PosX", "ref_PosY", "ref_AccZ",
            "sensor_VelX", "sensor_VelY", 
            "sensor_PosN", "sensor_PosE", 
            "sensor_PosX", "sensor_PosY", "sensor_AccZ",
            "ctrl_P", "ctrl_Q", "ctrl_R", 
            "servo_S1", "servo_S2", "servo_S3", "servo_S4", "servo_S5", "servo_S6", "servo_S7", "servo_S8", 
            "heliOutput",
            "gpsTOW", 
            
            "cruiseInfoBits", "waypointLatitude", "waypointLongitude", "waypointHeight", "waypointSeq",
            "hmc5883L_Error", "ms5607_Error", 
            "externalHeight", "externalHeightFreq", "sensorError",
            "ms5607_D1", "ms5607_D2", 
            "gyroX2", "gyroY2", "gyroZ2", 
            "baroAltitude", "gpsAltitude", "gpsFreq", "hmc5883L_Freq", "gpsUART_PacketError",
            "takeOffInfo", "rpm", "rcvFreq",
            "rpm2",
            "powerFreq", "velX_I_effort", "velY_I_effort", "velZ_I_effort", "can1ErrorCount", "can2ErrorCount"
        };
            // Appends cruiseStopEvent to version 3.
            FieldOrder[128][4] = new string[]
        {
            "psi", "theta", "phi",
            "longitude", "latitude", "altitude", "speed", "velZ", "voltage", "voltage2", "voltage3", "current", "systemVoltage", "systemTemperature",
            "gpsInfoBits", "flightModeBits1", "flightModeBits2", "flightModeBits3", "flightModeBits4",
            "gyroX", "gyroY", "gyroZ",
            "accelX", "accelY", "accelZ",
            "magnetX", "magnetY", "magnetZ",

            "ms5607_P",
            "cmd_CH1", "cmd_CH2", "cmd_CH3", "cmd_CH4", "cmd_CH5", "cmd_CH6", "cmd_CH7", "cmd_CH8", 
            "cmd_CameraTrigger", "cmd_PesticideTrigger", "cmd_Servo6", "cmd_Servo7", "cmd_Servo8",
            "ref_P", "ref_Q", "ref_R", "ref_Phi", "ref_Theta", "ref_Psi",
            "ref_VelX", "ref_VelY", "ref_VelZ", 
            "ref_PosN", "ref_PosE", "ref_PosU",
            "ref_PosX", "ref_PosY", "ref_AccZ",
            "sensor_VelX", "sensor_VelY", 
            "sensor_PosN", "sensor_PosE", 
            "sensor_PosX", "sensor_PosY", "sensor_AccZ",
            "ctrl_P", "ctrl_Q", "ctrl_R", 
            "servo_S1", "servo_S2", "servo_S3", "servo_S4", "servo_S5", "servo_S6", "servo_S7", "servo_S8", 
            "heliOutput",
            "gpsTOW", 

            "cruiseInfoBits", "waypointLatitude", "waypointLongitude", "waypointHeight", "waypointSeq",
            "hmc5883L_Error", "ms5607_Error", 
            "externalHeight", "externalHeightFreq", "sensorError",
            "ms5607_D1", "ms5607_D2", 
            "gyroX2", "gyroY2", "gyroZ2", 
            "baroAltitude", "gpsAltitude", "gpsFreq", "hmc5883L_Freq", "gpsUART_PacketError",
            "takeOffInfo", "rpm", "rcvFreq",
            "rpm2",
            "powerFreq", "velX_I_effort", "velY_I_effort", "velZ_I_effort", "can1ErrorCount", "can2ErrorCount",
            "cruiseStopEvent"
        };
            // Appends laserStrength and laserStrengthFreq to version 4, which are the values
            // LogDataForUser prints just before the temperature pair.
            FieldOrder[128][5] = new string[]
        {
            "psi", "theta", "phi",
            "longitude", "latitude", "altitude", "speed", "velZ", "voltage", "voltage2", "voltage3", "current", "systemVoltage", "systemTemperature",
            "gpsInfoBits", "flightModeBits1", "flightModeBits2", "flightModeBits3", "flightModeBits4",
            "gyroX", "gyroY", "gyroZ",
            "accelX", "accelY", "accelZ",
            "magnetX", "magnetY", "magnetZ",

            "ms5607_P",
            "cmd_CH1", "cmd_CH2", "cmd_CH3", "cmd_CH4", "cmd_CH5", "cmd_CH6", "cmd_CH7", "cmd_CH8", 
            "cmd_CameraTrigger", "cmd_PesticideTrigger", "cmd_Servo6", "cmd_Servo7", "cmd_Servo8",
            "ref_P", "ref_Q", "ref_R", "ref_Phi", "ref_Theta", "ref_Psi",
            "ref_VelX", "ref_VelY", "ref_VelZ", 
            "ref_PosN", "ref_PosE", "ref_PosU",
            "ref_PosX", "ref_PosY", "ref_AccZ",
            "sensor_VelX", "sensor_VelY", 
            "sensor_PosN", "sensor_PosE", 
            "sensor_PosX", "sensor_PosY", "sensor_AccZ",
            "ctrl_P", "ctrl_Q", "ctrl_R", 
            "servo_S1", "servo_S2", "servo_S3", "servo_S4", "servo_S5", "servo_S6", "servo_S7", "servo_S8", 
            "heliOutput",
            "gpsTOW", 

            "cruiseInfoBits", "waypointLatitude", "waypointLongitude", "waypointHeight", "waypointSeq",
            "hmc5883L_Error", "ms5607_Error", 
            "externalHeight", "externalHeightFreq", "sensorError",
            "ms5607_D1", "ms5607_D2", 
            "gyroX2", "gyroY2", "gyroZ2", 
            "baroAltitude", "gpsAltitude", "gpsFreq", "hmc5883L_Freq", "gpsUART_PacketError",
            "takeOffInfo", "rpm", "rcvFreq",
            "rpm2",
            "powerFreq", "velX_I_effort", "velY_I_effort", "velZ_I_effort", "can1ErrorCount", "can2ErrorCount",
            "cruiseStopEvent",
            "laserStrength", "laserStrengthFreq"
        };
            // Appends the three avoidance entries plus temperature and airspeed. AvoidanceDistance
            // and AvoidanceAngle later split the first and third of these into a 14-bit value and
            // two flag bits.
            FieldOrder[128][6] = new string[]
        {
            "psi", "theta", "phi",
            "longitude", "latitude", "altitude", "speed", "velZ", "voltage", "voltage2", "voltage3", "current", "systemVoltage", "systemTemperature",
            "gpsInfoBits", "flightModeBits1", "flightModeBits2", "flightModeBits3", "flightModeBits4",
            "gyroX", "gyroY", "gyroZ",
            "accelX", "accelY", "accelZ",
            "magnetX", "magnetY", "magnetZ",

            "ms5607_P",
            "cmd_CH1", "cmd_CH2", "cmd_CH3", "cmd_CH4", "cmd_CH5", "cmd_CH6", "cmd_CH7", "cmd_CH8", 
            "cmd_CameraTrigger", "cmd_PesticideTrigger", "cmd_Servo6", "cmd_Servo7", "cmd_Servo8",
            "ref_P", "ref_Q", "ref_R", "ref_Phi", "ref_Theta", "ref_Psi",
            "ref_VelX", "ref_VelY", "ref_VelZ", 
            "ref_PosN", "ref_PosE", "ref_PosU",
            "ref_PosX", "ref_PosY", "ref_AccZ",
            "sensor_VelX", "sensor_VelY", 
            "sensor_PosN", "sensor_PosE", 
            "sensor_PosX", "sensor_PosY", "sensor_AccZ",
            "ctrl_P", "ctrl_Q", "ctrl_R", 
            "servo_S1", "servo_S2", "servo_S3", "servo_S4", "servo_S5", "servo_S6", "servo_S7", "servo_S8", 
            "heliOutput",
            "gpsTOW", 

            "cruiseInfoBits", "waypointLatitude", "waypointLongitude", "waypointHeight", "waypointSeq",
            "hmc5883L_Error", "ms5607_Error", 
            "externalHeight", "externalHeightFreq", "sensorError",
            "ms5607_D1", "ms5607_D2", 
            "gyroX2", "gyroY2", "gyroZ2", 
            "baroAltitude", "gpsAltitude", "gpsFreq", "hmc5883L_Freq", "gpsUART_PacketError",
            "takeOffInfo", "rpm", "rcvFreq",
            "rpm2",
            "powerFreq", "velX_I_effort", "velY_I_effort", "velZ_I_effort", "can1ErrorCount", "can2ErrorCount",
            "cruiseStopEvent",
            "laserStrength", "laserStrengthFreq",
            "avoidanceDistance", "avoidanceFreq", "avoidanceAngle",
            "temperature", "airspeed"
        };
            // Appends temperature2 to temperature4, the three output entries and gpsHeading. These
            // fields are read only through private getters, so outside code cannot see them
            // through this class.
            FieldOrder[128][7] = new string[]
        {
            "psi", "theta", "phi",
            "longitude", "latitude", "altitude", "speed", "velZ", "voltage", "voltage2", "voltage3", "current", "systemVoltage", "systemTemperature",
            "gpsInfoBits", "flightModeBits1", "flightModeBits2", "flightModeBits3", "flightModeBits4",
            "gyroX", "gyroY", "gyroZ",
            "accelX", "accelY", "accelZ",
            "magnetX", "magnetY", "magnetZ",

            "ms5607_P",
            "cmd_CH1", "cmd_CH2", "cmd_CH3", "cmd_CH4", "cmd_CH5", "cmd_CH6", "cmd_CH7", "cmd_CH8", 
            "cmd_CameraTrigger", "cmd_PesticideTrigger", "cmd_Servo6", "cmd_Servo7", "cmd_Servo8",
            "ref_P", "ref_Q", "ref_R", "ref_Phi", "ref_Theta", "ref_Psi",
            "ref_VelX", "ref_VelY", "ref_VelZ", 
            "ref_PosN", "ref_PosE", "ref_PosU",
            "ref_PosX", "ref_PosY", "ref_AccZ",
            "sensor_VelX", "sensor_VelY", 
            "sensor_PosN", "sensor_PosE", 
            "sensor_PosX", "sensor_PosY", "sensor_AccZ",
            "ctrl_P", "ctrl_Q", "ctrl_R", 
            "servo_S1", "servo_S2", "servo_S3", "servo_S4", "servo_S5", "servo_S6", "servo_S7", "servo_S8", 
            "heliOutput",
            "gpsTOW", 

            "cruiseInfoBits", "waypointLatitude", "waypointLongitude", "waypointHeight", "waypointSeq",
            "hmc5883L_Error", "ms5607_Error", 
            "externalHeight", "externalHeightFreq", "sensorError", 
            "ms5607_D1", "ms5607_D2", 
            "gyroX2", "gyroY2", "gyroZ2", 
            "baroAltitude", "gpsAltitude", "gpsFreq", "hmc5883L_Freq", "gpsUART_PacketError",
            "takeOffInfo", "rpm", "rcvFreq",
            "rpm2",
            "powerFreq", "velX_I_effort", "velY_I_effort", "velZ_I_effort", "can1ErrorCount", "can2ErrorCount",
            "cruiseStopEvent",
            "laserStrength", "laserStrengthFreq",
            "avoidanceDistance", "avoidanceFreq", "avoidanceAngle",
            "temperature", "airspeed",

            "temperature2", "temperature3", "temperature4",
            "outputAileron", "outputElevator", "outputPitch",
            "gpsHeading"
        };
            // Device 143 fills only slots 0, 2 and 3. Version 1 therefore falls back to the empty
            // slot 0, and versions 4 to 99 fall back to slot 3.
            FieldOrder[143] = new string[100][];
            FieldOrder[143][0] = new string[] { };
            // Shorter than device 128's version 1. It lists none of cmd_CameraTrigger to
            // cmd_Servo8, heliOutput, takeOffInfo or rpm, so positions after the cmd channels
            // differ from device 128 even where the names match.
            FieldOrder[143][2] = new string[]
        {
            "psi", "theta", "phi", 
            "longitude", "latitude", "altitude", "speed", "velZ", "voltage", "voltage2", "voltage3", "current", "systemVoltage", "systemTemperature",
            "gpsInfoBits", "flightModeBits1", "flightModeBits2", "flightModeBits3", "flightModeBits4",
            "gyroX", "gyroY", "gyroZ",
            "accelX", "accelY", "accelZ",
            "magnetX", "magnetY", "magnetZ",

            "ms5607_P",
            "cmd_CH1", "cmd_CH2", "cmd_CH3", "cmd_CH4", "cmd_CH5", "cmd_CH6", "cmd_CH7", "cmd_CH8", 
            "ref_P", "ref_Q", "ref_R", "ref_Phi", "ref_Theta", "ref_Psi",
            "ref_VelX", "ref_VelY", "ref_VelZ", 
            "ref_PosN", "ref_PosE", "ref_PosU",
            "ref_PosX", "ref_PosY", "ref_AccZ",
            "sensor_VelX", "sensor_VelY", 
            "sensor_PosN", "sensor_PosE", 
            "sensor_PosX", "sensor_PosY", "sensor_AccZ",
            "ctrl_P", "ctrl_Q", "ctrl_R", 
            "servo_S1", "servo_S2", "servo_S3", "servo_S4", "servo_S5", "servo_S6", "servo_S7", "servo_S8", 
            "gpsTOW", 

            "cruiseInfoBits", "waypointLatitude", "waypointLongitude", "waypointHeight", "waypointSeq",
            "hmc5883L_Error", "ms5607_Error", 
            "externalHeight", "externalHeightFreq", "sensorError",
            "ms5607_D1", "ms5607_D2", 
            "gyroX2", "gyroY2", "gyroZ2", 
            "baroAltitude", "gpsAltitude", "gpsFreq", "hmc5883L_Freq", "gpsUART_PacketError",
            "rcvFreq"
        };
            // Extends version 2 at the tail with powerFreq, the p, q, r, velX, velY and accZ
            // I_effort entries and the CAN counters. Unlike device 128, it has accZ_I_effort and
            // no velZ_I_effort.
            FieldOrder[143][3] = new string[]
        {
            "psi", "theta", "phi", 
            "longitude", "latitude", "altitude", "speed", "velZ", "voltage", "voltage2", "voltage3", "current", "systemVoltage", "systemTemperature",
            "gpsInfoBits", "flightModeBits1", "flightModeBits2", "flightModeBits3", "flightModeBits4",
            "gyroX", "gyroY", "gyroZ",
            "accelX", "accelY", "accelZ",
            "magnetX", "magnetY", "magnetZ",

            "ms5607_P",
            "cmd_CH1", "cmd_CH2", "cmd_CH3", "cmd_CH4", "cmd_CH5", "cmd_CH6", "cmd_CH7", "cmd_CH8", 
            "ref_P", "ref_Q", "ref_R", "ref_Phi", "ref_Theta", "ref_Psi",
            "ref_VelX", "ref_VelY", "ref_VelZ", 
            "ref_PosN", "ref_PosE", "ref_PosU",
            "ref_PosX", "ref_PosY", "ref_AccZ",
            "sensor_VelX", "sensor_VelY", 
            "sensor_PosN", "sensor_PosE", 
            "sensor_PosX", "sensor_PosY", "sensor_AccZ",
            "ctrl_P", "ctrl_Q", "ctrl_R", 
            "servo_S1", "servo_S2", "servo_S3", "servo_S4", "servo_S5", "servo_S6", "servo_S7", "servo_S8", 
            "gpsTOW", 

            "cruiseInfoBits", "waypointLatitude", "waypointLongitude", "waypointHeight", "waypointSeq",
            "hmc5883L_Error", "ms5607_Error", 
            "externalHeight", "externalHeightFreq", "sensorError",
            "ms5607_D1", "ms5607_D2", 
            "gyroX2", "gyroY2", "gyroZ2", 
            "baroAltitude", "gpsAltitude", "gpsFreq", "hmc5883L_Freq", "gpsUART_PacketError",
            "rcvFreq",
            "powerFreq", "p_I_effort", "q_I_effort", "r_I_effort", "velX_I_effort", "velY_I_effort", "accZ_I_effort", "can1ErrorCount", "can2ErrorCount"
        };
            // Device 144 fills only slot 0 and slot 6. Versions 1 to 5 therefore end on the empty
            // layout, and versions 7 to 99 reuse slot 6.
            FieldOrder[144] = new string[100][];
            FieldOrder[144][0] = new string[] { };
            // Device 143's version 3 list followed by cruiseStopEvent, the three avoidance
            // entries, temperature and airspeed. It has no laser entries, unlike device 128's
            // version 6.
            FieldOrder[144][6] = new string[]
        {
            "psi", "theta", "phi", 
            "longitude", "latitude", "altitude", "speed", "velZ", "voltage", "voltage2", "voltage3", "current", "systemVoltage", "systemTemperature",
            "gpsInfoBits", "flightModeBits1", "flightModeBits2", "flightModeBits3", "flightModeBits4",
            "gyroX", "gyroY", "gyroZ",
            "accelX", "accelY", "accelZ",
            "magnetX", "magnetY", "magnetZ",

            "ms5607_P",
            "cmd_CH1", "cmd_CH2", "cmd_CH3", "cmd_CH4", "cmd_CH5", "cmd_CH6", "cmd_CH7", "cmd_CH8", 
            "ref_P", "ref_Q", "ref_R", "ref_Phi", "ref_Theta", "ref_Psi",
            "ref_VelX", "ref_VelY", "ref_VelZ", 
            "ref_PosN", "ref_PosE", "ref_PosU",
            "ref_PosX", "ref_PosY", "ref_AccZ",
            "sensor_VelX", "sensor_VelY", 
            "sensor_PosN", "sensor_PosE", 
            "sensor_PosX", "sensor_PosY", "sensor_AccZ",
            "ctrl_P", "ctrl_Q", "ctrl_R", 
            "servo_S1", "servo_S2", "servo_S3", "servo_S4", "servo_S5", "servo_S6", "servo_S7", "servo_S8", 
            "gpsTOW", 

            "cruiseInfoBits", "waypointLatitude", "waypointLongitude", "waypointHeight", "waypointSeq",
            "hmc5883L_Error", "ms5607_Error", 
            "externalHeight", "externalHeightFreq", "sensorError",
            "ms5607_D1", "ms5607_D2", 
            "gyroX2", "gyroY2", "gyroZ2", 
            "baroAltitude", "gpsAltitude", "gpsFreq", "hmc5883L_Freq", "gpsUART_PacketError",
            "rcvFreq",
            "powerFreq", "p_I_effort", "q_I_effort", "r_I_effort", "velX_I_effort", "velY_I_effort", "accZ_I_effort", "can1ErrorCount", "can2ErrorCount",
            "cruiseStopEvent",
            "avoidanceDistance", "avoidanceFreq", "avoidanceAngle",
            "temperature", "airspeed"
        };
        }

        #region Variables
            /// <summary>
            /// Attitude angles kept in tenths. Psi, Theta and Phi multiply by 0.1, so a raw psi of
            /// 1234 reads as 123.4.
            /// </summary>
            short psi;
            short theta;
            short phi;

            /// <summary>
            /// Coordinates held as int scaled by ten million. A raw longitude of 1213456789 reads
            /// back as 121.3456789 through Longitude.
            /// </summary>
            int longitude;
            int latitude;
            /// <summary>
            /// A short in tenths, so Altitude spans -3276.8 to 3276.7.
            /// </summary>
            short altitude;
            short speed;
            /// <summary>
            /// Being an sbyte, velZ limits VelZ to -12.8 through 12.7 after the 0.1 scale.
            /// </summary>
            sbyte velZ;
            ushort voltage;
            ushort voltage2;
            ushort voltage3;
            ushort current;
            byte systemVoltage;
            sbyte systemTemperature;
            /// <summary>
            /// Packed GPS status. The low five bits are the satellite count and the top three bits
            /// are two flags; see SatNum through GPSUnReadyCase.
            /// </summary>
            byte gpsInfoBits;
            /// <summary>
            /// Four packed flag bytes, unpacked by the properties from ControlMode through
            /// LaserAvailable.
            /// </summary>
            byte flightModeBits1;
            byte flightModeBits2;
            byte flightModeBits3;
            byte flightModeBits4;

            short gyroX;
            short gyroY;
            short gyroZ;

            short accelX;
            short accelY;
            short accelZ;

            short magnetX;
            short magnetY;
            short magnetZ;

            ushort ms5607_P;

            short cmd_CH1;
            short cmd_CH2;
            short cmd_CH3;
            short cmd_CH4;
            short cmd_CH5;
            short cmd_CH6;
            short cmd_CH7;
            short cmd_CH8;
            short cmd_CameraTrigger;
            short cmd_PesticideTrigger;
            short cmd_Servo6;
            short cmd_Servo7;
            short cmd_Servo8;

            short ref_P;
            short ref_Q;
            short ref_R;

            short ref_Phi;
            short ref_Theta;
            short ref_Psi;

            short ref_VelX;
            short ref_VelY;
            /// <summary>
            /// Also an sbyte, unlike the short ref_VelX and ref_VelY, so Ref_VelZ covers only -128
            /// to 127.
            /// </summary>
            sbyte ref_VelZ;

            short ref_PosN;
            short ref_PosE;
            short ref_PosU;

            short ref_PosX;
            short ref_PosY;
            short ref_AccZ;

            short sensor_VelX;
            short sensor_VelY;

            short sensor_PosN;
            short sensor_PosE;

            short sensor_PosX;
            short sensor_PosY;
            short sensor_AccZ;

            short ctrl_P;
            short ctrl_Q;
            short ctrl_R;

            short servo_S1;
            short servo_S2;
            short servo_S3;
            short servo_S4;
            short servo_S5;
            short servo_S6;
            short servo_S7;
            short servo_S8;
            /// <summary>
            /// Allocated with eight elements for every new instance, before any constructor body
            /// runs.
            /// </summary>
            ushort[] heliOutput = new ushort[8];
            uint gpsTOW;

            /// <summary>
            /// Low nibble feeds CruiseState and high nibble CruiseCmdState.
            /// </summary>
            byte cruiseInfoBits;
            int waypointLatitude;
            int waypointLongitude;
            short waypointHeight;
            ushort waypointSeq;
            byte hmc5883L_Error;
            byte ms5607_Error;

            ushort externalHeight;
            byte externalHeightFreq;
            ushort sensorError;

            uint ms5607_D1;
            uint ms5607_D2;

            short gyroX2;
            short gyroY2;
            short gyroZ2;

            ushort baroAltitude;
            ushort gpsAltitude;
            /// <summary>
            /// Packs two 4-bit frequencies, split apart by GPSModuleFreq and GPSReceivedFreq.
            /// </summary>
            byte gpsFreq;
            byte hmc5883L_Freq;
            byte gpsUART_PacketError;
            byte takeOffInfo;
            uint rpm;
            byte rcvFreq;

            uint rpm2;

            byte powerFreq;
            short p_I_effort;
            short q_I_effort;
            short r_I_effort;
            short velX_I_effort;
            short velY_I_effort;
            short accZ_I_effort;
            byte can1ErrorCount;
            byte can2ErrorCount;

            /// <summary>
            /// The declaration order here does not follow the name lists. For example, device 128's
            /// lists place velZ_I_effort right after velY_I_effort, before the CAN counters.
            /// </summary>
            short velZ_I_effort;
            byte cruiseStopEvent;
            byte laserStrength;
            byte laserStrengthFreq;
            /// <summary>
            /// The top two bits are level flags and the low 14 bits are the distance; see
            /// AvoidanceDistance and the two level getters.
            /// </summary>
            ushort avoidanceDistance;
            byte avoidanceFreq;
            /// <summary>
            /// Split the same way as avoidanceDistance: the low 14 bits are the angle and the top
            /// two bits are a validity code.
            /// </summary>
            short avoidanceAngle;
            short temperature;
            short airspeed;
            short temperature2;
            short temperature3; 
            short temperature4;
            short outputAileron;
            short outputElevator;
            short outputPitch;
            short gpsHeading;
            #endregion

        #region Properties
            /// <summary>
            /// Scaled getters recompute on every read and cache nothing. The multiplier fixes the
            /// resolution, here one tenth.
            /// </summary>
            public double Psi { get { return psi * 0.1; } }
            public double Theta { get { return theta * 0.1; } }
            public double Phi { get { return phi * 0.1; } }

            public double Longitude { get { return longitude * 0.0000001; } }
            public double Latitude { get { return latitude * 0.0000001; } }
            public double Altitude { get { return altitude * 0.1; } }
            public double Speed { get { return speed * 0.1; } }
            public double VelZ { get { return velZ * 0.1; } }
            public double Voltage { get { return voltage * 0.1; } }
            public double Voltage2 { get { return voltage2 * 0.1; } }
            public double Voltage3 { get { return voltage3 * 0.1; } }
            /// <summary>
            /// Current uses 0.01, so a raw 1234 reads as 12.34, while the voltages above use 0.1.
            /// </summary>
            public double Current { get { return current * 0.01; } }
            public double SystemVoltage { get { return systemVoltage * 0.1; } }
            /// <summary>
            /// Returned raw without scaling, unlike SystemVoltage just above.
            /// </summary>
            public sbyte SystemTemperature { get { return systemTemperature; } }
            /// <summary>
            /// Worked case: for gpsInfoBits 0xAB, SatNum is 0x0B, which is 11. GPSReady takes bit
            /// 5, which is 1, and GPSUnReadyCase takes bits 6 and 7, giving 2.
            /// </summary>
            public byte SatNum { get { return (byte)(gpsInfoBits & 0x1F); } }
            public byte GPSReady { get { return (byte)((gpsInfoBits & 0x20) >> 5); } }
            public byte GPSUnReadyCase { get { return (byte)((gpsInfoBits & 0xC0) >> 6); } }

            /// <summary>
            /// Worked case: for flightModeBits1 0x5D, ControlMode is 1, SmartMode is 3, Armed is 1,
            /// FailSafe is 0, LowPower is 1 and PositionFlag is 0.
            /// </summary>
            public byte ControlMode { get { return (byte)(flightModeBits1 & 0x0003); } }
            public byte SmartMode { get { return (byte)((flightModeBits1 & 0x000C) >> 2); } }
            public byte Armed { get { return (byte)((flightModeBits1 & 0x0010) >> 4); } }
            public byte FailSafe { get { return (byte)((flightModeBits1 & 0x0020) >> 5); } }
            public byte LowPower { get { return (byte)((flightModeBits1 & 0x0040) >> 6); } }
            public byte PositionFlag { get { return (byte)((flightModeBits1 & 0x0080) >> 7); } }

            /// <summary>
            /// Bit 0 to bit 2 are single flags here.
            /// </summary>
            public byte ReturnHome { get { return (byte)(flightModeBits2 & 0x0001); } }
            public byte ForceGPSMode { get { return (byte)((flightModeBits2 & 0x0002) >> 1); } }
            public byte AutoLand { get { return (byte)((flightModeBits2 & 0x0004) >> 2); } }
            /// <summary>
            /// DisarmCase spans bits 3 to 5, so it ranges from 0 to 7.
            /// </summary>
            public byte DisarmCase { get { return (byte)((flightModeBits2 & 0x0038) >> 3); } }
            /// <summary>
            /// HeightFlag and TakeOff take bits 6 and 7.
            /// </summary>
            public byte HeightFlag { get { return (byte)((flightModeBits2 & 0x0040) >> 6); } }
            public byte TakeOff { get { return (byte)((flightModeBits2 & 0x0080) >> 7); } }

            /// <summary>
            /// Two 4-bit counters, each capped at 15 by its mask.
            /// </summary>
            public byte FailSafeCnt { get { return (byte)((flightModeBits3 & 0x000F)); } }
            public byte OverLoopTimeCnt { get { return (byte)((flightModeBits3 & 0x00F0) >> 4); } }

            /// <summary>
            /// HeightSource is the low nibble, GPSFixState spans bits 4 to 6 with a range of 0 to
            /// 7, and LaserAvailable is bit 7.
            /// </summary>
            public byte HeightSource { get { return (byte)(flightModeBits4 & 0x000F); } }
            public byte GPSFixState { get { return (byte)((flightModeBits4 & 0x0070) >> 4); } }
            public byte LaserAvailable { get { return (byte)((flightModeBits4 & 0x0080) >> 7); } }

            /// <summary>
            /// Raw sensor counts returned without scaling, unlike GyroX2 to GyroZ2 further down,
            /// which multiply by 0.1.
            /// </summary>
            public short GyroX { get { return gyroX; } }
            public short GyroY { get { return gyroY; } }
            public short GyroZ { get { return gyroZ; } }

            public short AccelX { get { return accelX; } }
            public short AccelY { get { return accelY; } }
            public short AccelZ { get { return accelZ; } }

            public short MagnetX { get { return magnetX; } }
            public short MagnetY { get { return magnetY; } }
            public short MagnetZ { get { return magnetZ; } }

            /// <summary>
            /// Uses the 0.01 scale, so the largest ushort value, 65535, reads as 655.35.
            /// </summary>
            public double MS5607_P { get { return ms5607_P * 0.01; } }

            public short Cmd_CH1 { get { return cmd_CH1; } }
            public short Cmd_CH2 { get { return cmd_CH2; } }
            public short Cmd_CH3 { get { return cmd_CH3; } }
            public short Cmd_CH4 { get { return cmd_CH4; } }
            public short Cmd_CH5 { get { return cmd_CH5; } }
            public short Cmd_CH6 { get { return cmd_CH6; } }
            public short Cmd_CH7 { get { return cmd_CH7; } }
            public short Cmd_CH8 { get { return cmd_CH8; } }
            public short Cmd_CameraTrigger { get { return cmd_CameraTrigger; } }
            public short Cmd_PesticideTrigger { get { return cmd_PesticideTrigger; } }
            public short Cmd_Servo6 { get { return cmd_Servo6; } }
            public short Cmd_Servo7 { get { return cmd_Servo7; } }
            public short Cmd_Servo8 { get { return cmd_Servo8; } }

            /// <summary>
            /// Reference values are returned raw, while the Sensor and Ctrl groups below are
            /// scaled.
            /// </summary>
            public short Ref_P { get { return ref_P; } }
            public short Ref_Q { get { return ref_Q; } }
            public short Ref_R { get { return ref_R; } }

            public short Ref_Phi { get { return ref_Phi; } }
            public short Ref_Theta { get { return ref_Theta; } }
            public short Ref_Psi { get { return ref_Psi; } }

            public short Ref_VelX { get { return ref_VelX; } }
            public short Ref_VelY { get { return ref_VelY; } }
            public sbyte Ref_VelZ { get { return ref_VelZ; } }

            public short Ref_PosN { get { return ref_PosN; } }
            public short Ref_PosE { get { return ref_PosE; } }
            public short Ref_PosU { get { return ref_PosU; } }
            public short Ref_PosX { get { return ref_PosX; } }
            public short Ref_PosY { get { return ref_PosY; } }
            public short Ref_AccZ { get { return ref_AccZ; } }

            /// <summary>
            /// Velocities and positions here use 0.1, but Sensor_AccZ uses 0.01.
            /// </summary>
            public double Sensor_VelX { get { return sensor_VelX * 0.1; } }
            public double Sensor_VelY { get { return sensor_VelY * 0.1; } }

            public double Sensor_PosN { get { return sensor_PosN * 0.1; } }
            public double Sensor_PosE { get { return sensor_PosE * 0.1; } }
            public double Sensor_PosX { get { return sensor_PosX * 0.1; } }
            public double Sensor_PosY { get { return sensor_PosY * 0.1; } }
            public double Sensor_AccZ { get { return sensor_AccZ * 0.01; } }

            public double Ctrl_P { get { return ctrl_P * 0.1; } }
            public double Ctrl_Q { get { return ctrl_Q * 0.1; } }
            public double Ctrl_R { get { return ctrl_R * 0.1; } }

            public short Servo_S1 { get { return servo_S1; } }
            public short Servo_S2 { get { return servo_S2; } }
            public short Servo_S3 { get { return servo_S3; } }
            public short Servo_S4 { get { return servo_S4; } }
            public short Servo_S5 { get { return servo_S5; } }
            public short Servo_S6 { get { return servo_S6; } }
            public short Servo_S7 { get { return servo_S7; } }
            public short Servo_S8 { get { return servo_S8; } }

            /// <summary>
            /// Returns the record's own array rather than a copy, so a caller that writes to an
            /// element changes this record.
            /// </summary>
            public ushort[] HeliOutput { get { return heliOutput; } }

            public uint GPSTOW { get { return gpsTOW; } }

            /// <summary>
            /// Worked case: cruiseInfoBits 0x3A gives CruiseState 10 and CruiseCmdState 3.
            /// </summary>
            public byte CruiseState { get { return (byte)(cruiseInfoBits & 0x0F); } }
            public byte CruiseCmdState { get { return (byte)((cruiseInfoBits & 0xF0) >> 4); } }
            /// <summary>
            /// Waypoint coordinates are returned as raw ints, unlike Latitude and Longitude, which
            /// apply the ten-million scale.
            /// </summary>
            public int WaypointLatitude { get { return waypointLatitude; } }
            public int WaypointLongitude { get { return waypointLongitude; } }
            public short WaypointHeight { get { return waypointHeight; } }
            public ushort WaypointSeq { get { return waypointSeq; } }
            public byte HMC5883L_Error { get { return hmc5883L_Error; } }
            public byte MS5607_Error { get { return ms5607_Error; } }
            
            /// <summary>
            /// Hundredths, so a raw 1500 reads as 15.
            /// </summary>
            public double ExternalHeight { get { return externalHeight * 0.01; } }
            public byte ExternalHeightFreq { get { return externalHeightFreq; } }
            public ushort SensorError { get { return sensorError; } }
            
            public uint MS5607_D1 { get { return ms5607_D1; } }
            public uint MS5607_D2 { get { return ms5607_D2; } }

            /// <summary>
            /// These second gyro readings are scaled by 0.1, whereas GyroX to GyroZ are not.
            /// </summary>
            public double GyroX2 { get { return gyroX2 * 0.1; } }
            public double GyroY2 { get { return gyroY2 * 0.1; } }
            public double GyroZ2 { get { return gyroZ2 * 0.1; } }

            public double BaroAltitude { get { return baroAltitude * 0.1; } }
            public double GPSAltitude { get { return gpsAltitude * 0.1; } }
            /// <summary>
            /// Worked case: gpsFreq 0x5A gives GPSModuleFreq 10 and GPSReceivedFreq 5.
            /// </summary>
            public byte GPSModuleFreq { get { return (byte)(gpsFreq & 0x0F); } }
            public byte GPSReceivedFreq { get { return (byte)((gpsFreq & 0xF0) >> 4); } }
            public byte HMC5883L_Freq { get { return hmc5883L_Freq; } }
            public byte GPSUART_PacketError { get { return gpsUART_PacketError; } }
            public byte TakeOffInfo { get { return takeOffInfo; } }
            public uint RPM { get { return rpm; } }
            public byte RcvFreq { get { return rcvFreq; } }
            
            public uint RPM2 { get { return rpm2; } }

            public byte PowerFreq { get { return powerFreq; } }
            public short P_I_effort { get { return p_I_effort; } }
            public short Q_I_effort { get { return q_I_effort; } }
            public short R_I_effort { get { return r_I_effort; } }
            public short VelX_I_effort { get { return velX_I_effort; } }
            public short VelY_I_effort { get { return velY_I_effort; } }
            public short AccZ_I_effort { get { return accZ_I_effort; } }
            public byte CAN1ErrorCount { get { return can1ErrorCount; } }
            public byte CAN2ErrorCount { get { return can2ErrorCount; } }

            public short VelZ_I_effort { get { return velZ_I_effort; } }
            public byte LaserStrength { get { return laserStrength; } }
            public byte LaserStrengthFreq { get { return laserStrengthFreq; } }

            /// <summary>
            /// Worked case: raw 0xC064 gives AvoidanceDistance 100 with AvoidanceLevel1 and
            /// AvoidanceLevel2 both 1.
            /// </summary>
            public ushort AvoidanceDistance { get { return (ushort)(avoidanceDistance & 0x3FFF); } }
            public byte AvoidanceLevel1 { get { return (byte)((avoidanceDistance & 0x4000) >> 14); } } 
            public byte AvoidanceLevel2 { get { return (byte)((avoidanceDistance & 0x8000) >> 15); } }
            public byte AvoidanceFreq { get { return avoidanceFreq; }}
            /// <summary>
            /// The short is sign-extended to int before masking, and both masks cut that extension
            /// off. A raw (short)0x8032 gives an angle of 50 and an AvoidanceValid of 2.
            /// </summary>
            public short AvoidanceAngle { get { return (short)(avoidanceAngle & 0x3FFF); } }
            public byte AvoidanceValid { get { return (byte)((avoidanceAngle & 0xC000) >> 14); } }
            /// <summary>
            /// Temperature uses 0.1 and Airspeed uses 0.01, so a raw airspeed of 1234 reads as
            /// 12.34.
            /// </summary>
            public double Temperature { get { return temperature * 0.1; }}
            public double Airspeed { get { return airspeed * 0.01; } }

            /// <summary>
            /// These getters are private, so only code inside this class can read these last seven
            /// fields.
            /// </summary>
            private short Temperature2 { get { return temperature2; } }
            private short Temperature3 { get { return temperature3; } }
            private short Temperature4 { get { return temperature4; } }
            private short OutputAileron { get { return outputAileron; } }
            private short OutputElevator { get { return outputElevator; } }
            private short OutputPitch { get { return outputPitch; } }
            private short GPSHeading { get { return gpsHeading; } }
        #endregion

        #region Constructors
            /// <summary>
            /// The base receives the exact slot for the current device and the requested version,
            /// which is null when that version was never assigned. A version of 100 or more throws
            /// IndexOutOfRangeException before the body runs.
            /// </summary>
            public LogFlightData(byte version) : base(FieldOrder[Global.Informations.DeviceID][version])
            {
                // Stores the requested version, not the slot the fallback may choose. A device 128
                // record built with version 9 keeps 9 while being given the version 7 list.
                this.version = version;
                // Runs after the base constructor. It picks a layout only if base.FieldOrder is
                // still null.
                if (base.FieldOrder == null)
                {
                    // Walks down from the requested version. For device 128 with version 9, slots
                    // 9 and 8 are null and slot 7 is taken. For all three known devices, slot 0 is
                    // never null, so the loop assigns a list before it runs out.
                    for (int i = version; i >= 0; i--)
                    {
                        if (FieldOrder[Global.Informations.DeviceID][i] != null)
                        {
                            // The break keeps the highest filled slot at or below the version.
                            // Without it, the loop would keep assigning older layouts down to slot
                            // 0's empty list.
                            base.FieldOrder = FieldOrder[Global.Informations.DeviceID][i];
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// Chains to the version constructor first, so base.FieldOrder is settled before Parse
            /// runs.
            /// </summary>
            public LogFlightData(byte version, byte[] data) : this(version)
            {
                // Passes the bytes to the inherited Parse unchanged. This constructor adds no
                // check of its own on null or length.
                Parse(data);
            }
        #endregion

        /// <summary>
        /// Returns only the type name followed by '@', such as LogFlightData@, with no field
        /// values.
        /// </summary>
        public override string ToString() { return GetType().Name + '@'; }
        /// <summary>
        /// The static header has 73 space-separated names that match by position the values
        /// LogDataForUser writes. Cmd_Aileron through Cmd_MoveSpeed head the Cmd_CH1 to Cmd_CH8
        /// values, VelX_sensor and VelY_sensor head the sensor velocities, and S1 to S8 head
        /// Servo_S1 to Servo_S8. Adding a column means editing both members at the same position.
        /// </summary>
        public static string LogTitleForUser
        {
            get { return "Psi Theta Phi Longitude Latitude Altitude Speed VelZ Voltage Voltage2 Voltage3 Current SystemVoltage SystemTemperature SatNum GPSReady ControlMode SmartMode Armed FailSafe LowPower ReturnHome FailSafeCnt GPSFixState GyroX GyroY GyroZ AccelX AccelY AccelZ MagnetX MagnetY MagnetZ MS5607_P Cmd_Aileron Cmd_Elevator Cmd_Pitch Cmd_Rudder Cmd_FlightMode Cmd_RTL Cmd_ACM Cmd_MoveSpeed Cmd_CameraTrigger Cmd_PesticideTrigger Cmd_Servo6 Cmd_Servo7 Cmd_Servo8 VelX_sensor VelY_sensor S1 S2 S3 S4 S5 S6 S7 S8 GPSTOW CruiseCmdState ExternalHeight ExternalHeightFreq SensorError GyroX2 GyroY2 GyroZ2 BaroAltitude GPSAltitude RPM ReceiverFreq LaserStrength LaserStrengthFreq Temperature Airspeed"; }
        }

        /// <summary>
        /// Builds one row in the header's order with each value followed by one space, so the row
        /// ends with a trailing space that the header lacks. Doubles are converted with the current
        /// culture, so their decimal separator follows the machine's locale settings.
        /// </summary>
        public string LogDataForUser()
        {
            // Writes only a subset of the properties. Ref, Ctrl, waypoint and later-version values
            // such as RPM2 are left out. So are GPSUnReadyCase, PositionFlag, OverLoopTimeCnt,
            // HeightSource, LaserAvailable, and every flightModeBits2 flag other than ReturnHome.
            string str
                = Psi + " " + Theta + " " + Phi + " "
                + Longitude + " " + Latitude + " " + Altitude + " " + Speed + " " + VelZ + " " + Voltage + " " + Voltage2 + " " + Voltage3 + " " + Current + " " + SystemVoltage + " " + SystemTemperature + " "
                + SatNum + " " + GPSReady + " " + ControlMode + " " + SmartMode + " " + Armed + " " + FailSafe + " " + LowPower + " " + ReturnHome + " " + FailSafeCnt + " " + GPSFixState + " "
                + GyroX + " " + GyroY + " " + GyroZ + " " + AccelX + " " + AccelY + " " + AccelZ + " " + MagnetX + " " + MagnetY + " " + MagnetZ + " " + MS5607_P + " "
                + Cmd_CH1 + " " + Cmd_CH2 + " " + Cmd_CH3 + " " + Cmd_CH4 + " " + Cmd_CH5 + " " + Cmd_CH6 + " " + Cmd_CH7 + " " + Cmd_CH8 + " " + Cmd_CameraTrigger + " " + Cmd_PesticideTrigger + " "
                + Cmd_Servo6 + " " + Cmd_Servo7 + " " + Cmd_Servo8 + " " + Sensor_VelX + " " + Sensor_VelY + " "
                + Servo_S1 + " " + Servo_S2 + " " + Servo_S3 + " " + Servo_S4 + " " + Servo_S5 + " " + Servo_S6 + " " + Servo_S7 + " " + Servo_S8 + " "
                + GPSTOW + " " + CruiseCmdState + " "
                + ExternalHeight + " " + ExternalHeightFreq + " " + SensorError + " "
                + GyroX2 + " " + GyroY2 + " " + GyroZ2 + " " + BaroAltitude + " " + GPSAltitude + " "
                + RPM + " " + RcvFreq + " "
                + LaserStrength + " " + LaserStrengthFreq + " "
                + Temperature + " " + Airspeed + " ";

            return str;
        }        
    }
}
