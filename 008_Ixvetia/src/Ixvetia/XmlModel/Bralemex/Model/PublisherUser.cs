/*
 * Holds a publisher's login data, server URL, federation flag and backing XML element, and defines
 * equality over most of them.
 */
using System;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Model;

namespace Ixvetia.XmlModel.Bralemex.Model
{
    public class PublisherUser
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string ServerUrl { get; set; }

        public string PasswordDecrypted { get; set; }

        /// <summary>
        /// <code>true</code> if we are in a Federated Server environment (please apply NTLM authentication), otherwise <code>false</code> (please apply UsernamePassword authentication)
        /// </summary>
        public bool IsFederatedServer { get; set; }

        public IXmlElement Element { get; set; }

        /// <summary>
        /// Compares username, element, server URL, decrypted password and the federation flag.
        /// Password itself is not compared, so two users that differ only in that field are equal.
        /// Element uses object.Equals, so it matches by that type's own equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            var otherPUser = obj as PublisherUser;

            if (otherPUser == null)
            {
                return false;
            }
            
            return string.Equals(otherPUser.Username, Username) &&
                   object.Equals(otherPUser.Element, Element) && 
                   string.Equals(otherPUser.ServerUrl, ServerUrl) && 
                   string.Equals(otherPUser.PasswordDecrypted, PasswordDecrypted) && 
                   object.Equals(otherPUser.IsFederatedServer, IsFederatedServer);
        }
    }
}
