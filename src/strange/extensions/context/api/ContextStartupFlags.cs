/*
 * Bit flags: AUTOMATIC is 0, and MANUAL_MAPPING | MANUAL_LAUNCH gives 3.
 */
namespace strange.extensions.context.api
{
    using System;

	[Flags]
	public enum ContextStartupFlags
	{
		AUTOMATIC = 0,
		MANUAL_MAPPING = 1,
		MANUAL_LAUNCH = 2
	}
}
