/*
 * Chip-select pin identifiers and chip-select shapes for the SPI settings. Pin values are
 * explicit: 10–12 are skipped, and the primed set runs from 16 to 30.
 */
namespace TelneVo.Cmod
{
    public enum SPICSPinID
    {
        K1 = 1,
        K2,
        K3,
        K4,
        K5,
        K6,
        K7,
        K8,
        K9,
        K13 = 13,
        K14,
        K15,
        K1PRIME = 16,
        K2PRIME,
        K3PRIME,
        K4PRIME,
        K5PRIME,
        K6PRIME,
        K7PRIME,
        K8PRIME,
        K9PRIME,
        K10PRIME,
        K11PRIME,
        K12PRIME,
        K13PRIME,
        K14PRIME,
        K15PRIME,
    }

    public enum SPICSShape
    {
        Unchanged = 0,
        PostPulse,
        PrePulse,
        Frame
    }
}
