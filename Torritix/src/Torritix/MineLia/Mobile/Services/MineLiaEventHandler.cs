/*
 * Event delegate that carries a list of message strings and a status string.
 */
using System.Collections.Generic;

namespace Torritix.MineLia.Mobile.Services
{
    public delegate void MineLiaEventHandler(List<string> messages,string status);
}
