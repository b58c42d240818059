
/*
 * Event data that adds a pin state to the bank and pin carried by its base class.
 */
namespace TelneVo.Cmod
{
public class CmodCommGPIOStateEventArgs : CmodCommGPIOEventArgs
{
  public PinState State { get; private set; }

  public CmodCommGPIOStateEventArgs(uint bank, uint pin, PinState state) : base(bank, pin)
  {
  this.State = state;
  }
}

}
