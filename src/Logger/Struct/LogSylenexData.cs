/*
 * Holds one flight-log record and turns its raw integer fields into readable values. A static
 * table maps a device ID and a record version to an ordered list of private field names. Each
 * constructor hands the list chosen by Global.Informations.DeviceID and the version to the
 * LogStructs base, and the byte-array constructor then passes the data to the inherited Parse.
 * Public properties scale fixed-point fields to doubles or pull bit fields out of packed status
 * bytes. LogDataForUser joins a subset of those properties into one space-separated line whose
 * columns line up with LogTitleForUser.
 */
using System.Collections.Generic;


namespace Norremex.Logger.Struct
{
    /// <summary>
    /// Record type for one log layout; the field list it gives its base is picked by device ID and
    /// version, and it has no state beyond the raw fields below and the inherited version.
    /// </summary>
    public class LogSylenexData : LogStructs
    {
        /// <summary>
        /// Keyed by device ID, then indexed by record version; each entry is the ordered list of
        /// field names for that layout. Only key 143 is filled. Under it, version 0 holds an empty
        /// list and version 4 the full list, and every other slot from 0 to 99 is null.
        /// </summary>
        private static Dictionary<byte, string[][]> FieldOrder;

        #region Field Declaration

        #region Properties


        /// <summary>
        /// Attitude angles are stored in tenths; Psi, Theta and Phi scale them by 0.1.
        /// </summary>
        private short psi;
        private short theta;
        private short phi;
        /// <summary>
        /// Longitude and latitude are stored as whole numbers in units of 1e-7, so they fit in an
        /// int with seven decimal places kept.
        /// </summary>
        private int longitude;
        private int latitude;
        private short altitude;
        private short speed;
        /// <summary>
        /// Signed byte in tenths, so VelZ can only range from -12.8 to 12.7.
        /// </summary>
        private sbyte velZ;
        private ushort voltage;
        private ushort voltage2;
        private ushort voltage3;
        private ushort current;
        private byte systemVoltage;
        private sbyte systemTemperature;
        /// <summary>
        /// Packed byte: the low five bits are SatNum, bit 5 is GPSReady and bits 6 to 7 are
        /// GPSUnReadyCase.
        /// </summary>
        private byte gpsInfoBits;
        /// <summary>
        /// The four flightModeBits bytes each pack several flags and small counters; the properties
        /// from ControlMode to LaserAvailable mask and shift them apart.
        /// </summary>
        private byte flightModeBits1;
        private byte flightModeBits2;
        private byte flightModeBits3;
        private byte flightModeBits4;
        private short gyroX;
        private short gyroY;
        private short gyroZ;
        private short accelX;
        private short accelY;
        private short accelZ;
        private short magnetX;
        private short magnetY;
        private short magnetZ;
        /// <summary>
        /// Stored in hundredths; MS5607_P scales it by 0.01.
        /// </summary>
        private ushort ms5607_P;
        private short cmd_CH1;
        private short cmd_CH2;
        private short cmd_CH3;
        private short cmd_CH4;
        private short cmd_CH5;
        private short cmd_CH6;
        private short cmd_CH7;
        private short cmd_CH8;
        private short cmd_CameraTrigger;
        private short cmd_PesticideTrigger;
        private short cmd_Servo6;
        private short cmd_Servo7;
        private short cmd_Servo8;
        private short ref_P;
        private short ref_Q;
        private short ref_R;
        private short ref_Phi;
        private short ref_Theta;
        private short ref_Psi;
        private short ref_VelX;
        private short ref_VelY;
        private sbyte ref_VelZ;
        private short ref_PosN;
        private short ref_PosE;
        private short ref_PosU;
        private short ref_PosX;
        private short ref_PosY;

        private short ref_AccZ;
        

        private short sensor_VelX;
        private short sensor_VelY;

        private short sensor_PosN;
        private short sensor_PosE;

        private short sensor_PosX;
        private short sensor_PosY;
        private short sensor_AccZ;
        private short ctrl_P;
        private short ctrl_Q;
        private short ctrl_R;
        private short servo_S1;
        private short servo_S2;
        private short servo_S3;
        private short servo_S4;
        private short servo_S5;
        private short servo_S6;
        private short servo_S7;
        private short servo_S8;
        private uint gpsTOW;
        /// <summary>
        /// Two nibbles: the low one is CruiseState and the high one is CruiseCmdState.
        /// </summary>
        private byte cruiseInfoBits;
        private int waypointLatitude;
        private int waypointLongitude;
        private short waypointHeight;
        private ushort waypointSeq;
        /// <summary>
        /// Always allocated with eight entries. HeliOutput hands out this same array, so changes a
        /// caller makes to its elements show up in this record.
        /// </summary>
        private ushort[] heliOutput = new ushort[8];
        private byte hmc5883L_Error;
        private byte ms5607_Error;
        private ushort externalHeight;
        private byte externalHeightFreq;      
        private ushort sensorError;
        private uint ms5607_D1;
        private uint ms5607_D2;
        private short gyroX2;
        private short gyroY2;
        private short gyroZ2;

        private ushort baroAltitude;
        private ushort gpsAltitude;
        

        /// <summary>
        /// Two nibbles: the low one is GPSModuleFreq and the high one is GPSReceivedFreq.
        /// </summary>
        private byte gpsFreq;
        private byte hmc5883L_Freq;
        private byte gpsUART_PacketError;
        private byte takeOffInfo;
        private uint rpm;
        private byte rcvFreq;
        private uint rpm2;
        private byte powerFreq;

        private short p_I_effort;
        private short q_I_effort;
        private short r_I_effort;

        private short velX_I_effort;
        private short velY_I_effort;
        private short accZ_I_effort;

        private byte can1ErrorCount;
        private byte can2ErrorCount;

        private short velZ_I_effort;

        private byte cruiseStopEvent;     
        
        private byte laserStrength;
        private byte laserStrengthFreq;            
        /// <summary>
        /// The low 14 bits hold the distance, and bits 14 and 15 are two separate level flags.
        /// </summary>
        private ushort avoidanceDistance;
        private byte avoidanceFreq;
        /// <summary>
        /// The low 14 bits hold the angle and the top two bits hold the AvoidanceValid code.
        /// </summary>
        private short avoidanceAngle;
        
        private short temperature;
        private short airspeed;
        
        private byte pd_API_LogMagFreq_Times;
        private byte pd_API_LogMagFreq;
        private byte pd_API_LogGndSpeedFreq_Times;
        private byte pd_API_LogGndSpeedFreq;
        private byte pd_API_LogRC_Times;
        private byte pd_API_LogRCFreq;
        private byte pd_API_LogAttitudeFreq_Times;
        private byte pd_API_LogAttitudeFreq;
        private byte pd_API_LogFlightInfoFreq_Times;
        private byte pd_API_LogFlightInfoFreq;
        private byte pd_API_LogModeChange_Times;
        private byte pd_API_LogMode;
        private ushort pd_API_LogSpeedLimitXY_Times;
        private ushort pd_API_LogSpeedLimitXY;
        private ushort pd_API_LogSpeedLimitZ_Times;
        private ushort pd_API_LogSpeedLimit_Z;
        private byte pd_API_LogRefOffset_Times;
        private short pd_API_LogRefOffset_N;
        private short pd_API_LogRefOffset_E;
        private short pd_API_LogRefOffset_D;
        private float pd_API_LogmmWave_distance1;
        private float pd_API_LogmmWave_distance2;

        #endregion Properties
        #endregion Field Declaration

        #region Field Order

        /// <summary>
        /// Runs once, before the type is first used, so FieldOrder is filled before any instance
        /// constructor looks a layout up in it.
        /// </summary>
        static LogSylenexData()
        {
            FieldOrder = new Dictionary<byte, string[][]>();
            // Reserves slots for versions 0 to 99 of device 143. A version of 100 or more makes
            // the lookup in the constructor throw IndexOutOfRangeException.
            FieldOrder[143] = new string[100][];
            // Version 0 gets an empty name list rather than null.
            FieldOrder[143][0] = new string[0];
            // Each name matches a private field declared above, and the list's order is the order
            // the base class receives. Some declared fields are not named here: the cmd trigger
            // and servo fields, heliOutput, takeOffInfo, rpm, rpm2, velZ_I_effort, laserStrength
            // and laserStrengthFreq.
            FieldOrder[143][4] = new string[] {
                "psi", "theta", "phi", "longitude", "latitude", "altitude", "speed", "velZ",
                "voltage", "voltage2", "voltage3", "current", "systemVoltage", "systemTemperature",
                "gpsInfoBits", "flightModeBits1", "flightModeBits2", "flightModeBits3", "flightModeBits4",
                "gyroX", "gyroY", "gyroZ", "accelX", "accelY", "accelZ", "magnetX", "magnetY", "magnetZ",
                "ms5607_P",
                "cmd_CH1", "cmd_CH2", "cmd_CH3", "cmd_CH4", "cmd_CH5", "cmd_CH6", "cmd_CH7", "cmd_CH8",
                "ref_P", "ref_Q", "ref_R", "ref_Phi", "ref_Theta", "ref_Psi",
                "ref_VelX", "ref_VelY", "ref_VelZ", "ref_PosN", "ref_PosE", "ref_PosU", "ref_PosX", "ref_PosY", "ref_AccZ",
                "sensor_VelX", "sensor_VelY", "sensor_PosN", "sensor_PosE", "sensor_PosX", "sensor_PosY", "sensor_AccZ",
                "ctrl_P", "ctrl_Q", "ctrl_R",
                "servo_S1", "servo_S2", "servo_S3", "servo_S4", "servo_S5", "servo_S6", "servo_S7", "servo_S8",
                "gpsTOW", "cruiseInfoBits", "waypointLatitude", "waypointLongitude", "waypointHeight", "waypointSeq",
                "hmc5883L_Error", "ms5607_Error", "externalHeight", "externalHeightFreq", "sensorError",
                "ms5607_D1", "ms5607_D2", "gyroX2", "gyroY2", "gyroZ2", "baroAltitude", "gpsAltitude",
                "gpsFreq", "hmc5883L_Freq", "gpsUART_PacketError", "rcvFreq", "powerFreq",
                "p_I_effort", "q_I_effort", "r_I_effort", "velX_I_effort", "velY_I_effort", "accZ_I_effort",
                "can1ErrorCount", "can2ErrorCount", "cruiseStopEvent",
                "avoidanceDistance", "avoidanceFreq", "avoidanceAngle", "temperature", "airspeed",
                "pd_API_LogMagFreq_Times", "pd_API_LogMagFreq",
                "pd_API_LogGndSpeedFreq_Times", "pd_API_LogGndSpeedFreq",
                "pd_API_LogRC_Times", "pd_API_LogRCFreq",
                "pd_API_LogAttitudeFreq_Times", "pd_API_LogAttitudeFreq",
                "pd_API_LogFlightInfoFreq_Times", "pd_API_LogFlightInfoFreq",
                "pd_API_LogModeChange_Times", "pd_API_LogMode",
                "pd_API_LogSpeedLimitXY_Times", "pd_API_LogSpeedLimitXY",
                "pd_API_LogSpeedLimitZ_Times", "pd_API_LogSpeedLimit_Z",
                "pd_API_LogRefOffset_Times", "pd_API_LogRefOffset_N", "pd_API_LogRefOffset_E", "pd_API_LogRefOffset_D",
                "pd_API_LogmmWave_distance1", "pd_API_LogmmWave_distance2"
            };
        }

        #endregion Field Order


        #region Properties
        /// <summary>
        /// Converts stored tenths to a double; for example, a raw psi of 1234 gives 123.4.
        /// </summary>
        public double Psi { get { return (psi * 0.1); } }
        public double Theta { get { return (theta * 0.1); } }
        public double Phi { get { return (phi * 0.1); } }


        /// <summary>
        /// For example, a raw longitude of 1213456789 times 1e-7 gives 121.3456789.
        /// </summary>
        public double Longitude { get { return (longitude * 1E-07); } }
        public double Latitude { get { return (latitude * 1E-07); } }
        public double Altitude { get { return (altitude * 0.1); } }
        public double Speed { get { return (speed * 0.1); } }
        public double VelZ { get { return (velZ * 0.1); } }
        public double Voltage { get { return (voltage * 0.1); } }
        public double Voltage2 { get { return (voltage2 * 0.1); } }
        public double Voltage3 { get { return (voltage3 * 0.1); } }
        /// <summary>
        /// Current uses hundredths rather than tenths, so a raw 1550 gives 15.5.
        /// </summary>
        public double Current { get { return (current * 0.01); } }
        public double SystemVoltage { get { return (systemVoltage * 0.1); } }
        /// <summary>
        /// Returned as the raw signed byte, with no scaling.
        /// </summary>
        public sbyte SystemTemperature { get { return systemTemperature; } }
        /// <summary>
        /// Takes the low five bits, so the count runs from 0 to 31. For example, gpsInfoBits 0x6A
        /// gives SatNum 10, GPSReady 1 and GPSUnReadyCase 1.
        /// </summary>
        public byte SatNum { get { return (byte)(gpsInfoBits & 0x1F); } }
        public byte GPSReady { get { return (byte)((gpsInfoBits & 0x20) >> 5); } }
        public byte GPSUnReadyCase { get { return (byte)((gpsInfoBits & 0xC0) >> 6); } }
        /// <summary>
        /// Splits flightModeBits1 as follows: bits 0 to 1 are ControlMode, bits 2 to 3 are
        /// SmartMode, and bits 4, 5, 6 and 7 are single flags. For example, 0x9D gives ControlMode
        /// 1, SmartMode 3, Armed 1, FailSafe 0, LowPower 0 and PositionFlag 1.
        /// </summary>
        public byte ControlMode { get { return (byte)(flightModeBits1 & 0x03); } }
        public byte SmartMode { get { return (byte)((flightModeBits1 & 0x0C) >> 2); } }
        public byte Armed { get { return (byte)((flightModeBits1 & 0x10) >> 4); } }
        public byte FailSafe { get { return (byte)((flightModeBits1 & 0x20) >> 5); } }
        public byte LowPower { get { return (byte)((flightModeBits1 & 0x40) >> 6); } }
        public byte PositionFlag { get { return (byte)((flightModeBits1 & 0x80) >> 7); } }

        /// <summary>
        /// Splits flightModeBits2 as follows: bits 0, 1 and 2 are single flags, bits 3 to 5 form
        /// DisarmCase (0 to 7), and bits 6 and 7 are HeightFlag and TakeOff.
        /// </summary>
        public byte ReturnHome { get { return (byte)(flightModeBits2 & 0x01); } }



        public byte ForceGPSMode { get { return (byte)((flightModeBits2 & 0x02) >> 1); } }
        public byte AutoLand { get { return (byte)((flightModeBits2 & 0x04) >> 2); } }
        /// <summary>
        /// Masks with 0x38 and shifts by three; for example, flightModeBits2 0x28 gives DisarmCase
        /// 5.
        /// </summary>
        public byte DisarmCase { get { return (byte)((flightModeBits2 & 0x38) >> 3); } }
        public byte HeightFlag { get { return (byte)((flightModeBits2 & 0x40) >> 6); } }
        public byte TakeOff { get { return (byte)((flightModeBits2 & 0x80) >> 7); } }
        /// <summary>
        /// flightModeBits3 holds two 4-bit counters, so each value is capped at 15 by the mask.
        /// </summary>
        public byte FailSafeCnt { get { return (byte)(flightModeBits3 & 0xF); } }
        public byte OverLoopTimeCnt { get { return (byte)((flightModeBits3 & 0xF0) >> 4); } }
        /// <summary>
        /// flightModeBits4 splits into HeightSource in the low nibble, GPSFixState in bits 4 to 6
        /// and LaserAvailable in bit 7.
        /// </summary>
        public byte HeightSource { get { return (byte)(flightModeBits4 & 0xF); } }
        public byte GPSFixState { get { return (byte)((flightModeBits4 & 0x70) >> 4); } }
        public byte LaserAvailable { get { return (byte)((flightModeBits4 & 0x80) >> 7); } }
        /// <summary>
        /// The raw sensor, command and reference values from here to Ref_AccZ are returned
        /// unscaled.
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
        public double MS5607_P { get { return (ms5607_P * 0.01); } }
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
        public short Ref_P { get { return ref_P; } }
        public short Ref_Q { get { return ref_Q; } }
        public short Ref_R { get { return ref_R; } }
        public short Ref_Phi { get { return ref_Phi; } }
        public short Ref_Theta { get { return ref_Theta; } }
        public short Ref_Psi { get { return ref_Psi; } }
        public short Ref_VelX { get { return ref_VelX; } }
        public short Ref_VelY { get { return ref_VelY; } }
        /// <summary>
        /// Returned as the raw signed byte, unlike VelZ, which is scaled.
        /// </summary>
        public sbyte Ref_VelZ { get { return ref_VelZ; } }
        public short Ref_PosN { get { return ref_PosN; } }
        public short Ref_PosE { get { return ref_PosE; } }
        public short Ref_PosU { get { return ref_PosU; } }
        public short Ref_PosX { get { return ref_PosX; } }
        public short Ref_PosY { get { return ref_PosY; } }
        public short Ref_AccZ { get { return ref_AccZ; } }
        /// <summary>
        /// The sensor velocity and position values are scaled by 0.1, while Sensor_AccZ below uses
        /// 0.01.
        /// </summary>
        public double Sensor_VelX { get { return (sensor_VelX * 0.1); } }
        public double Sensor_VelY { get { return (sensor_VelY * 0.1); } }
        public double Sensor_PosN { get { return (sensor_PosN * 0.1); } }
        public double Sensor_PosE { get { return (sensor_PosE * 0.1); } }
        public double Sensor_PosX { get { return (sensor_PosX * 0.1); } }
        public double Sensor_PosY { get { return (sensor_PosY * 0.1); } }
        public double Sensor_AccZ { get { return (sensor_AccZ * 0.01); } }
        /// <summary>
        /// Controller outputs are stored in tenths.
        /// </summary>
        public double Ctrl_P { get { return (ctrl_P * 0.1); } }
        public double Ctrl_Q { get { return (ctrl_Q * 0.1); } }
        public double Ctrl_R { get { return (ctrl_R * 0.1); } }
        /// <summary>
        /// Servo outputs are returned raw.
        /// </summary>
        public short Servo_S1 { get { return servo_S1; } }
        public short Servo_S2 { get { return servo_S2; } }
        public short Servo_S3 { get { return servo_S3; } }
        public short Servo_S4 { get { return servo_S4; } }
        public short Servo_S5 { get { return servo_S5; } }
        public short Servo_S6 { get { return servo_S6; } }
        public short Servo_S7 { get { return servo_S7; } }
        public short Servo_S8 { get { return servo_S8; } }
        public ushort[] HeliOutput { get { return heliOutput; } }
        public uint GPSTOW { get { return gpsTOW; } }
        /// <summary>
        /// Masks the low nibble of cruiseInfoBits; the high nibble is shifted down into
        /// CruiseCmdState.
        /// </summary>
        public byte CruiseState { get { return (byte)(cruiseInfoBits & 0xF); } }
        public byte CruiseCmdState {get { return (byte)((cruiseInfoBits & 0xF0) >> 4); }}
        /// <summary>
        /// Waypoint coordinates are returned raw, unlike Latitude and Longitude, which are scaled
        /// by 1e-7.
        /// </summary>
        public int WaypointLatitude { get { return waypointLatitude; } }
        public int WaypointLongitude { get { return waypointLongitude; } }
        public short WaypointHeight { get { return waypointHeight; } }
        public ushort WaypointSeq { get { return waypointSeq; } }
        public byte HMC5883L_Error { get { return hmc5883L_Error; } }
        public byte MS5607_Error { get { return ms5607_Error; } }

        /// <summary>
        /// Stored in hundredths; for example, a raw 1234 gives 12.34.
        /// </summary>
        public double ExternalHeight { get { return (externalHeight * 0.01); } }
        public byte ExternalHeightFreq { get { return externalHeightFreq; } }   

        public ushort SensorError { get { return sensorError; } }
        /// <summary>
        /// The two MS5607 raw words are passed through unscaled.
        /// </summary>
        public uint MS5607_D1 { get { return ms5607_D1; } }
        public uint MS5607_D2 { get { return ms5607_D2; } }

        /// <summary>
        /// The second gyro set is scaled by 0.1, while GyroX, GyroY and GyroZ stay raw.
        /// </summary>
        public double GyroX2 { get { return (gyroX2 * 0.1); } }
        public double GyroY2 { get { return (gyroY2 * 0.1); } }
        public double GyroZ2 { get { return (gyroZ2 * 0.1); } }

        /// <summary>
        /// Unsigned tenths, so these heights cannot be negative and top out at 6553.5.
        /// </summary>
        public double BaroAltitude { get { return (baroAltitude * 0.1); } }
        public double GPSAltitude { get { return (gpsAltitude * 0.1); } }
        

        

        /// <summary>
        /// gpsFreq packs the module rate in the low nibble and the received rate in the high
        /// nibble; for example, 0xA5 gives 5 and 10.
        /// </summary>
        public byte GPSModuleFreq { get { return (byte)(gpsFreq & 0xF); } }
        public byte GPSReceivedFreq { get { return (byte)((gpsFreq & 0xF0) >> 4); } }
        public byte HMC5883L_Freq { get { return hmc5883L_Freq; } }
        public byte GPSUART_PacketError { get { return gpsUART_PacketError; } }
        public byte TakeOffInfo { get { return takeOffInfo; } }
        /// <summary>
        /// RPM, RPM2 and TakeOffInfo return their fields as stored.
        /// </summary>
        public uint RPM { get { return rpm; } }
        public byte RcvFreq { get { return rcvFreq; } }
        public uint RPM2 { get { return rpm2; } }
        public byte PowerFreq { get { return powerFreq; } }


        /// <summary>
        /// The integrator effort values are returned raw.
        /// </summary>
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
        /// Drops the two flag bits. For example, a raw 0xC1F4 gives a distance of 500, with
        /// AvoidanceLevel1 and AvoidanceLevel2 both 1.
        /// </summary>
        public ushort AvoidanceDistance { get { return (ushort)(avoidanceDistance & 0x3FFF); } }
        public byte AvoidanceLevel1 { get { return (byte)((avoidanceDistance & 0x4000) >> 14); } }
        public byte AvoidanceLevel2 { get { return (byte)((avoidanceDistance & 0x8000) >> 15); } }
        public byte AvoidanceFreq { get { return avoidanceFreq; } }
        /// <summary>
        /// The 0x3FFF mask also clears the sign bit, so the result is always between 0 and 16383.
        /// For example, raw bits 0x8064 give an angle of 100 and AvoidanceValid 2.
        /// </summary>
        public short AvoidanceAngle { get { return (short)(avoidanceAngle & 0x3FFF); } }
        /// <summary>
        /// The top two bits are read as a 0 to 3 code.
        /// </summary>
        public byte AvoidanceValid  { get { return (byte)((avoidanceAngle & 0xC000) >> 14); } }
        /// <summary>
        /// Temperature and Airspeed are returned raw, with no scaling.
        /// </summary>
        public short Temperature { get { return temperature; } }
        public short Airspeed { get { return airspeed; } }
        /// <summary>
        /// The pd_API values are returned exactly as stored.
        /// </summary>
        public byte PD_API_LogMagFreq_Times { get { return pd_API_LogMagFreq_Times; } }
        public byte PD_API_LogMagFreq { get { return pd_API_LogMagFreq; } }
        public byte PD_API_LogGndSpeedFreq_Times { get { return pd_API_LogGndSpeedFreq_Times; } }
        public byte PD_API_LogGndSpeedFreq { get { return pd_API_LogGndSpeedFreq; } }
        public byte PD_API_LogRC_Times { get { return pd_API_LogRC_Times; } }
        public byte PD_API_LogRCFreq { get { return pd_API_LogRCFreq; } }
        public byte PD_API_LogAttitudeFreq_Times { get { return pd_API_LogAttitudeFreq_Times; } }
        public byte PD_API_LogAttitudeFreq { get { return pd_API_LogAttitudeFreq; } }
        public byte PD_API_LogFlightInfoFreq_Times { get { return pd_API_LogFlightInfoFreq_Times; } }
        public byte PD_API_LogFlightInfoFreq { get { return pd_API_LogFlightInfoFreq; } }
        public byte PD_API_LogModeChange_Times { get { return pd_API_LogModeChange_Times; } }
        public byte PD_API_LogMode { get { return pd_API_LogMode; } }
        public ushort PD_API_LogSpeedLimitXY_Times { get { return pd_API_LogSpeedLimitXY_Times; } }
        public ushort PD_API_LogSpeedLimitXY { get { return pd_API_LogSpeedLimitXY; } }
        public ushort PD_API_LogSpeedLimitZ_Times { get { return pd_API_LogSpeedLimitZ_Times; } }
        public ushort PD_API_LogSpeedLimit_Z { get { return pd_API_LogSpeedLimit_Z; } }
        public byte PD_API_LogRefOffset_Times { get { return pd_API_LogRefOffset_Times; } }
        public short PD_API_LogRefOffset_N { get { return pd_API_LogRefOffset_N; } }
        public short PD_API_LogRefOffset_E { get { return pd_API_LogRefOffset_E; } }
        public short PD_API_LogRefOffset_D { get { return pd_API_LogRefOffset_D; } }
        public float PD_API_LogmmWave_distance1 { get { return pd_API_LogmmWave_distance1; } }
        public float PD_API_LogmmWave_distance2 { get { return pd_API_LogmmWave_distance2; } }

        #endregion Properties

        #region Constructor and Overrides

        /// <summary>
        /// Looks up the name list by the current global DeviceID and by version before anything
        /// else runs. A device ID with no entry throws KeyNotFoundException, and a version slot
        /// that was never filled passes null to the base constructor.
        /// </summary>
        public LogSylenexData(byte version) : base(FieldOrder[Global.Informations.DeviceID][version])
        {
            // Records the version in the inherited field, after the base constructor has already
            // received the name list.
            this.version = version;
        }

        /// <summary>
        /// Chains to the version-only constructor first, so the field list and version are both set
        /// before Parse sees the bytes.
        /// </summary>
        public LogSylenexData(byte version, byte[] data) : this(version)
        {
            Parse(data);
        }

        /// <summary>
        /// Gives the type name followed by '@', for example "LogSylenexData@". It does not include
        /// any field values.
        /// </summary>
        public override string ToString()
        {
            return this.GetType().Name + '@';
        }


        #endregion

        #region LogData Output
        /// for User
        /// 
        public static string LogTitleForUser
        {
            get
            {

                // Column labels, in the same order as the values in LogDataForUser. Some labels
                // differ from the property names: Cmd_Aileron to Cmd_MoveSpeed head the Cmd_CH1 to
                // Cmd_CH8 columns, VelX_sensor and S1 name sensor and servo columns, and
                // ReceiverFreq heads RcvFreq. Adding or moving a label here needs the matching
                // change there.
                return "Psi Theta Phi Longitude Latitude Altitude Speed VelZ Voltage Voltage2 Voltage3 Current SystemVoltage SystemTemperature SatNum GPSReady ControlMode SmartMode Armed FailSafe LowPower ReturnHome FailSafeCnt GPSFixState GyroX GyroY GyroZ AccelX AccelY AccelZ MagnetX MagnetY MagnetZ MS5607_P Cmd_Aileron Cmd_Elevator Cmd_Pitch Cmd_Rudder Cmd_FlightMode Cmd_RTL Cmd_ACM Cmd_MoveSpeed Cmd_CameraTrigger Cmd_PesticideTrigger Cmd_Servo6 Cmd_Servo7 Cmd_Servo8 VelX_sensor VelY_sensor S1 S2 S3 S4 S5 S6 S7 S8 GPSTOW CruiseCmdState ExternalHeight ExternalHeightFreq SensorError GyroX2 GyroY2 GyroZ2 BaroAltitude GPSAltitude RPM ReceiverFreq LaserStrength LaserStrengthFreq Temperature Airspeed PD_API_LogMagFreq_Times PD_API_LogMagFreq PD_API_LogGndSpeedFreq_Times PD_API_LogGndSpeedFreq PD_API_LogRC_Times PD_API_LogRCFreq PD_API_LogAttitudeFreq_Times PD_API_LogAttitudeFreq PD_API_LogFlightInfoFreq_Times PD_API_LogFlightInfoFreq PD_API_LogModeChange_Times PD_API_LogMode PD_API_LogSpeedLimitXY_Times PD_API_LogSpeedLimitXY PD_API_LogSpeedLimitZ_Times PD_API_LogSpeedLimit_Z PD_API_LogRefOffset_Times PD_API_LogRefOffset_N PD_API_LogRefOffset_E PD_API_LogRefOffset_D PD_API_LogmmWave_distance1 PD_API_LogmmWave_distance2 ";
            }
        }
        /// <summary>
        /// Builds one line by concatenating each property with a single space after it, including a
        /// trailing space after the last value. Doubles are formatted with the current culture, so
        /// the decimal separator can differ between machines.
        /// </summary>
        public string LogDataForUser()
        {
            return
            Psi+" "+
            Theta+" "+
            Phi + " " +
            Longitude + " " +
            Latitude + " " +
            Altitude + " " +
            Speed + " " +
            VelZ + " " +
            Voltage + " " +
            Voltage2 + " " +
            Voltage3 + " " +
            Current + " " +
            SystemVoltage + " " +
            SystemTemperature + " " +
            SatNum + " " +
            GPSReady + " " +
            ControlMode + " " +
            SmartMode + " " +
            Armed + " " +
            FailSafe + " " +
            LowPower + " " +
            ReturnHome + " " +
            FailSafeCnt + " " +
            GPSFixState + " " +
            GyroX + " " +
            GyroY + " " +
            GyroZ + " " +
            AccelX + " " +
            AccelY + " " +
            AccelZ + " " +
            MagnetX + " " +
            MagnetY + " " +
            MagnetZ + " " +
            MS5607_P + " " +
            Cmd_CH1 + " " +
            Cmd_CH2 + " " +
            Cmd_CH3 + " " +
            Cmd_CH4 + " " +
            Cmd_CH5 + " " +
            Cmd_CH6 + " " +
            Cmd_CH7 + " " +
            Cmd_CH8 + " " +
            Cmd_CameraTrigger + " " +
            Cmd_PesticideTrigger + " " +
            Cmd_Servo6 + " " +
            Cmd_Servo7 + " " +
            Cmd_Servo8 + " " +
            Sensor_VelX + " " +
            Sensor_VelY + " " +
            Servo_S1 + " " +
            Servo_S2 + " " +
            Servo_S3 + " " +
            Servo_S4 + " " +
            Servo_S5 + " " +
            Servo_S6 + " " +
            Servo_S7 + " " +
            Servo_S8 + " " +
            GPSTOW + " " +
            CruiseCmdState + " " +
            ExternalHeight + " " +
            ExternalHeightFreq + " " +
            SensorError + " " +
            GyroX2 + " " +
            GyroY2 + " " +
            GyroZ2 + " " +
            BaroAltitude + " " +
            GPSAltitude + " " +
            RPM + " " +
            RcvFreq + " " +
            LaserStrength + " " +
            LaserStrengthFreq + " " +
            Temperature + " " +
            Airspeed + " " +
            PD_API_LogMagFreq_Times + " " +
            PD_API_LogMagFreq + " " +
            PD_API_LogGndSpeedFreq_Times + " " +
            PD_API_LogGndSpeedFreq + " " +
            PD_API_LogRC_Times + " " +
            PD_API_LogRCFreq + " " +
            PD_API_LogAttitudeFreq_Times + " " +
            PD_API_LogAttitudeFreq + " " +
            PD_API_LogFlightInfoFreq_Times + " " +
            PD_API_LogFlightInfoFreq + " " +
            PD_API_LogModeChange_Times + " " +
            PD_API_LogMode + " " +
            PD_API_LogSpeedLimitXY_Times + " " +
            PD_API_LogSpeedLimitXY + " " +
            PD_API_LogSpeedLimitZ_Times + " " +
            PD_API_LogSpeedLimit_Z + " " +
            PD_API_LogRefOffset_Times + " " +
            PD_API_LogRefOffset_N + " " +
            PD_API_LogRefOffset_E + " " +
            PD_API_LogRefOffset_D + " " +
            PD_API_LogmmWave_distance1 + " " +
            PD_API_LogmmWave_distance2 + " ";
        }

        #endregion
    }
}
