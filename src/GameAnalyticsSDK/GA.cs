/*
 * Declares the enums for resource flow, error severity, progression status and gender; each one
 * starts with Undefined at 0.
 */
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAResourceFlowType
	{
		Undefined,
		Source,
		Sink,
	};
	
	public enum GAErrorSeverity
    {
        Undefined,
        Debug,
        Info,
        Warning,
        Error,
        Critical
	};
	
	public enum GAProgressionStatus
	{
		Undefined,
		Start,
		Complete,
		Fail,
	};
	
	public enum GAGender
	{
		Undefined,
		male,
		female,
	};
}
