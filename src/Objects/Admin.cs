/*
 * Holds an admin's login email, password and role, and finds the matching User by email in the
 * user list of the shared Data instance.
 */
using Admin_Panel_Escrow.Objects.AdminPermissions;
using Newtonsoft.Json;
using System;

namespace Admin_Panel_Escrow.Objects
{
    public class Admin : IRead, IChat, IWrite, IFinanceRead
    {
        public String Email { get; set; }
        public String Password { get; set; }
        public String Role { get; set; }
        public int id { get; set; }
        public Admin(String email, String password)
        {
            Email = email;
            Password = password;

        }
        /// <summary>
        /// Returns the first user whose email equals Email exactly, which is a case-sensitive
        /// comparison, or null when no user matches.
        /// </summary>
        public User GetCurrentAdmin() => Admin_Panel_Escrow.HttpDataFeed.Data.GetInstance().Users.Find(x => x.email == this.Email);
        public Admin() { }
    }

    
}
