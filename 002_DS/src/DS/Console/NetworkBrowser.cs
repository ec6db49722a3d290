/*
 * Lists Windows network resources in three levels: domain names, then the computers in one domain,
 * then the disk shares on one computer. Each level's result can be passed to the next call. The
 * first two use the WinNT directory provider and filter each child by its schema class name.
 * Shares come from ShareCollection.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;

namespace DS.Console
{
    public static class NetworkBrowser
    {
        public static List<string> GetDomains()
        {
            List<string> domains = new List<string>();
            DirectoryEntry root = new DirectoryEntry("WinNT:");
            // Each child entry is disposed as soon as it has been checked, whether or not it
            // matched, so handles do not build up on a large network.
            foreach (DirectoryEntry domain in root.Children)
            {
                if (domain.SchemaClassName == "Domain")
                {
                    domains.Add(domain.Name);
                }
                domain.Dispose();
            }
            root.Dispose();
            return domains;
        }

        public static List<string> GetComputers(string domain)
        {
            List<string> computers = new List<string>();
            DirectoryEntry root = new DirectoryEntry("WinNT://" + domain);
            foreach (DirectoryEntry computer in root.Children)
            {
                if (computer.SchemaClassName == "Computer")
                {
                    computers.Add(computer.Name);
                }
                computer.Dispose();
            }
            root.Dispose();
            return computers;
        }

        public static List<string> GetShares(string computer)
        {
            List<string> shares = new List<string>();

            ShareCollection collection = ShareCollection.GetShares(computer);
            // Only error code 53 becomes an exception. Any other error code is ignored, and
            // whatever the collection holds is still enumerated.
            if (collection.ErrorCode == 53)
            {
                throw new Exception("The computer " + computer + " could not be found.");
            }
            foreach (NetworkShare share in collection)
            {
                // The match ignores case and checks for a substring, so "ADMIN$" is dropped, and
                // so is any disk share whose name merely contains "admin$" or "print$".
                if (share.ShareType == ShareType.Disk && !share.NetName.ToLower().Contains("admin$") && !share.NetName.ToLower().Contains("print$"))
                {
                    shares.Add(share.NetName);
                }
            }
            return shares;
        }
    } // NetworkBrowser
}
