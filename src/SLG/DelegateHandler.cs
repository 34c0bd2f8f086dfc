/*
 * Declares Subscriber, a delegate that takes an EventArgs and returns a bool.
 */
namespace SLG
{
    using System;

    public delegate bool Subscriber(EventArgs go);
}
