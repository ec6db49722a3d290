/*
 * Runs an audit or a deployment profile without user input and turns the outcome into a process
 * exit code of 0 or 1. Run calls validateParams first. validateParams reports bad arguments by
 * setting the shared _errorCode field instead of throwing, and Run only dispatches when that field
 * is still 0. The profile runner's boolean result, or any exception it throws, is then folded into
 * the same field. That field is what Run logs and returns.
 */
using System;
using DS.Contracts;

namespace DS.Console
{
    public class UnattendedProcess
    {
        /// <summary>
        /// Defaults to Audit, the first enum member, until validateParams sets it. It is only read
        /// once validation has left _errorCode at 0.
        /// </summary>
        private UnattendedProcessType _processType;
        private string _profilePath;
        private string[] _args;
        /// <summary>
        /// 0 means success and any failure sets it to 1. Nothing in this class sets it back to 0.
        /// </summary>
        private int _errorCode;

        public UnattendedProcess(string[] args)
        {
            _args = args;
        } // Constructor

        public int Run()
        {
            Logger.Log("Starting unattended process.", LogLevel.Info);
            try
            {
                // Validation does not throw for bad input, so the result must be checked through
                // _errorCode instead.
                validateParams();
                if (_errorCode == 0)
                {
                    Logger.Log("Process type: " + _processType, LogLevel.Info);
                    Logger.Log("Running profile: " + _profilePath, LogLevel.Info);
                    bool success = false;
                    // There is no default case because both enum members are handled. If a new
                    // process type is added, success stays false but _errorCode stays 0.
                    switch (_processType)
                    {
                        case UnattendedProcessType.Audit:
                           success = AuditProfile.RunUnAttendedAudit(_profilePath);
                           if (!success) _errorCode = 1;
                           break;
                        case UnattendedProcessType.Deployment:
                           success = DeploymentProfile.RunUnAttendedDeployment(_profilePath);
                           if (!success) _errorCode = 1;
                           break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message, LogLevel.Error);
                _errorCode = 1;
            }
            Logger.Log("Unattended process complete.", LogLevel.Info);
            Logger.Log("Error code: " + _errorCode, LogLevel.Info);
            return _errorCode;
        } // Run

        private void validateParams()
        {
            Logger.Log("Validating console parameters.", LogLevel.Info);
            // There should always be two params, first a -D or -A param for deploy/audit and the second 
            // should be the filepath to a profile file.
            if (_args.Length != 2)
            {
                Logger.Log("Invalid number of arguments: " + _args.Length, LogLevel.Error);
                _errorCode = 1;
                return; //EARLY EXIT
            }
            // The comparison is case-insensitive because of ToUpper, so "-d" and "-a" are also
            // accepted.
            if (_args[0].ToUpper() == "-D") _processType = UnattendedProcessType.Deployment;
            else if (_args[0].ToUpper() == "-A") _processType = UnattendedProcessType.Audit;
            else
            {
                Logger.Log("Invalid argument: " + _args[0], LogLevel.Error);
                _errorCode = 1;
                return; //EARLY EXIT
            }
            _profilePath = _args[1];
            // Only the file's existence is checked here. Its contents are left to the profile
            // runner.
            if (!System.IO.File.Exists(_profilePath))
            {
                Logger.Log("Invalid profile path: " + _profilePath, LogLevel.Error);
                _errorCode = 1;
            }
        } // validateParams

        // Enums

        private enum UnattendedProcessType
        {
            Audit,
            Deployment
        }
    } // UnattendedProcess
}
