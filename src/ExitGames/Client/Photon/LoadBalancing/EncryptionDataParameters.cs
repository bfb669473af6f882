/*
 * Three byte constants, numbered 0 to 2; because they are const, each caller compiles in their
 * values.
 */
namespace ExitGames.Client.Photon.LoadBalancing
{
    public static class EncryptionDataParameters
    {
        
        public const byte Mode = 0;
        public const byte Secret1 = 1;
        public const byte Secret2 = 2;
    }

}
