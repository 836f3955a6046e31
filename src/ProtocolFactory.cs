/*
 * Maps the display names of encoder interfaces to the ICommProtocol implementation that talks to
 * them. ProtocolNames exposes the list offered for selection, and GetProtocol turns a chosen name
 * into a new protocol object. Each of the 15 names in the list has a matching case, so a new name
 * must be added to both places.
 */
using System;
using System.Collections.Generic;

namespace ASCOM.EncoderDsc
{
    public class ProtocolFactory
    {
        public static List<string> ProtocolNames
        {
            get
            {
                // Returns the shared list itself, not a copy, and ScopeSettings takes its first
                // entry as the default interface type.
                return ProtocolList;
            }
        }

        private static List<string> ProtocolList = new List<string>()
            {
                "Celestron Advanced AstroMaster",
                "J. Doe's Digital Setting Circles",
                "David Chandler Co. Deep Space Navigator",
                "Discovery Digital Setting Circles",
                "JMI NGC-MAX",
                "Lumicon Sky Vector",
                "Mountain Instruments Star Pilot",
                "Nova Astro Micro-Guider III",
                "Nova Astro Micro-Guider 5",
                "Orion Sky Wizard 2",
                "Orion Sky Wizard 3",
                "Orion Intelliscope",
                "Ouranos",
                "Software Bisque BBox",
                "Tele Vue Sky Tour"
            };

        /// <summary>
        /// Each call returns a new instance, so protocol state is never shared between callers.
        /// </summary>
        public static ICommProtocol GetProtocol(string a_sProtocolName)
        {
            // Matching is exact and case-sensitive on the whole string, so a name differing in
            // case or spacing falls to the default branch.
            switch (a_sProtocolName)
            {
                case "J. Doe's Digital Setting Circles":
                    {
                        return new EkBoxProtocol();
                    }

                case "Software Bisque BBox":
                    {
                        return new BBoxProtocol();
                    }

                // These nine names share NgcMaxProtocol, whose SetResolutions sends nothing.
                case "Celestron Advanced AstroMaster":
                case "David Chandler Co. Deep Space Navigator":
                case "Discovery Digital Setting Circles":
                case "JMI NGC-MAX":
                case "Lumicon Sky Vector":
                case "Mountain Instruments Star Pilot":
                case "Tele Vue Sky Tour":
                case "Orion Sky Wizard 2":
                case "Orion Sky Wizard 3":
                    {
                        return new NgcMaxProtocol();
                    }

                case "Orion Intelliscope":
                    {
                        return new IntelliscopeProtocol();
                    }

                // These three use MicroGuiderProtocol, which sends resolutions to the device with
                // an "R" command.
                case "Ouranos":
                case "Nova Astro Micro-Guider III":
                case "Nova Astro Micro-Guider 5":
                    {
                        return new MicroGuiderProtocol();
                    }

                // An unknown name, or null, throws a plain Exception.
                default:
                    {
                        throw new Exception("Unknown interface type requested from ProtocolFactory.");
                    }
            }
        }
    }
}
