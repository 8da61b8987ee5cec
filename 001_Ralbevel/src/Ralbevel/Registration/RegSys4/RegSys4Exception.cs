/*
 * Wraps a registration failure in an exception that carries an error code, and turns raw
 * registration error text into such an exception so callers can branch on Error instead of parsing
 * messages.
 */
using System;

namespace Ralbevel.Registration.RegSys4
{
    public class RegSys4Exception : Exception
    {
        #region Fields

        public enum REGSYS4_ERRORCODES
        {
            UNKNOWN = 0,
            LICENSE_ALREADY_EXISTS = 1,
            NO_INTERNET_CONNECTION = 2,
            TIME_STAMP = 3,
            MAX_REGISTRATIONS_EXCEEDED = 4,
            INVALID_SERIAL = 5

        }

        /// <summary>
        /// Public field, not a property; it stays UNKNOWN (value 0, the enum default) when the
        /// parameterless constructor is used.
        /// </summary>
        public REGSYS4_ERRORCODES Error;

        #endregion Fields

        #region Constructors

        public RegSys4Exception(REGSYS4_ERRORCODES error)
        {
            Error = error;
        }

        public RegSys4Exception()
        {
        }

        #endregion Constructors


        #region Methods

        /// <summary>
        /// Compares msg with fixed texts using ==, which is whole-string and case-sensitive, so any
        /// extra whitespace or different wording falls through to UNKNOWN, as does null. Two
        /// different texts map to NO_INTERNET_CONNECTION. The exception is returned, not thrown,
        /// and msg is not kept in it.
        /// </summary>
        public static RegSys4Exception GetRegSys4Error(string msg)
        {       
            if (msg == "NoInternetConnection_Exception:  The remote name could not be resolved: \'regserver.dorrivex.eu\'")
                return new RegSys4Exception(REGSYS4_ERRORCODES.NO_INTERNET_CONNECTION);
            else if (msg == "Open CreateLicense Error: 80041007")
                return new RegSys4Exception(REGSYS4_ERRORCODES.LICENSE_ALREADY_EXISTS);
            else if (msg == "Open Error: 80070008 [17]")
                return new RegSys4Exception(REGSYS4_ERRORCODES.NO_INTERNET_CONNECTION);
            else if (msg == "Close Error: 80041018 [2]: The time stamp is invalid. A new time stamp must be generated.")
                return new RegSys4Exception(REGSYS4_ERRORCODES.TIME_STAMP);
            else if (msg == "Close Error: 80041005 [1]: 80041005:<SerialNumber>(2) This Serial has been already registered 2 times. To register more often you have to contact your retailer.")
            {
                return new RegSys4Exception(REGSYS4_ERRORCODES.MAX_REGISTRATIONS_EXCEEDED);
            }

            return new RegSys4Exception(REGSYS4_ERRORCODES.UNKNOWN);
        }

        #endregion Methods
    }
}
