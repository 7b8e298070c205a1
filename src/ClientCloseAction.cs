/*
 * Four named close choices with fixed integer values, zero to three.
 */
namespace RemoteGPTClientGUI
{
    internal enum ClientCloseAction
    {
        /// <summary>
        /// Zero, so an unset field of this enum reads as None.
        /// </summary>
        None = 0,
        HideToTray = 1,
        PauseAndExit = 2,
        FullyExit = 3
    }
}
