/*
 * Base event data that names a GPIO bank and pin; its constructor is protected, so only derived
 * types create instances.
 */
using System;

namespace TelneVo.Cmod
{

public class CmodCommGPIOEventArgs : EventArgs
{
  public uint Bank { get; private set; }
  public uint Pin { get; private set; }

  protected CmodCommGPIOEventArgs(uint bank, uint pin)
  {
	this.Bank = bank;
	this.Pin = pin;
  }
}

}
