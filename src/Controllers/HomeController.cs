/*
 * Serves the site's pages and handles sign-up and sign-in against the users set of MyDb, held in
 * one context field per controller instance. Add hashes the submitted password before saving.
 * Login loads every record with the submitted name and checks each stored value through
 * VerifyPassword until one matches. Stored values are either a salted PBKDF2 hash in Base64 or
 * older plain text, which Login replaces with a hash after a match. Outcomes reach the views
 * through TempData.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.Mvc;
using eadviva.Models;

namespace eadviva.Controllers
{
    public class HomeController : Controller
    {
        MyDb db = new MyDb();
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult About()
        {
            ViewBag.Message = "Your application description page.";
            return View();
        }

        public ActionResult Contact()
        {
            ViewBag.Message = "Your contact page.";
            return View();
        }

        public ActionResult Add()
        {      
            return View();
        }


        [HttpPost]
        public ActionResult Add(UserObj m)
        {
          
            try
            {
                // A null password is saved as null, which VerifyPassword never matches.
                if (m.password != null)
                    m.password = HashPassword(m.password);
                db.users.Add(m);
                db.SaveChanges();
                // Set only when SaveChanges succeeds, but the same view is returned either way.
                TempData["added"] = true;
            }
            catch
            {
                ModelState.AddModelError("", "The user could not be added.");
            }
            return View();
        }
        public ActionResult Login()
        {
            return View();
        }


        [HttpPost]
        public ActionResult Login(UserObj m)
        {

            try
            {
                UserObj matched = null;
                bool legacy = false;
                // Several records can share a name, so each one is tried; legacy is overwritten on
                // each try and after the break describes the matched record.
                foreach (var u in db.users.Where(obj => obj.name == m.name).ToList())
                {
                    if (VerifyPassword(u.password, m.password, out legacy))
                    {
                        matched = u;
                        break;
                    }
                }
  if(matched != null)
  {
TempData["login"] = true;
      if (legacy)
      {
          matched.password = HashPassword(m.password);
          db.SaveChanges();
      }
  }
else
    TempData["loginM"] = "Login failed try again";
            }
            catch
            {
                TempData["loginM"] = "Login failed try again";
            }
            return View();
        }

        private const int SaltSize = 16;
        private const int SubkeySize = 32;
        private const int Iterations = 10000;

        private static string HashPassword(string password)
        {
            using (var kdf = new Rfc2898DeriveBytes(password, SaltSize, Iterations))
            {
                // Layout is 16 salt bytes then 32 subkey bytes, 48 in all, which Base64 encodes to
                // exactly 64 characters.
                byte[] result = new byte[SaltSize + SubkeySize];
                Buffer.BlockCopy(kdf.Salt, 0, result, 0, SaltSize);
                Buffer.BlockCopy(kdf.GetBytes(SubkeySize), 0, result, SaltSize, SubkeySize);
                return Convert.ToBase64String(result);
            }
        }

        private static bool VerifyPassword(string stored, string password, out bool legacy)
        {
            legacy = false;
            if (stored == null || password == null)
                return false;
            byte[] data = null;
            // Only a 64-character value can hold the 48-byte layout; any other value is compared
            // as plain text.
            if (stored.Length == 64)
            {
                try { data = Convert.FromBase64String(stored); }
                catch (FormatException) { data = null; }
            }
            if (data == null || data.Length != SaltSize + SubkeySize)
            {
                legacy = true;
                return stored == password;
            }
            byte[] salt = new byte[SaltSize];
            Buffer.BlockCopy(data, 0, salt, 0, SaltSize);
            using (var kdf = new Rfc2898DeriveBytes(password, salt, Iterations))
            {
                byte[] subkey = kdf.GetBytes(SubkeySize);
                // XOR differences are OR-ed over all 32 bytes instead of returning at the first
                // mismatch, so diff stays 0 only if every byte agrees.
                int diff = 0;
                for (int i = 0; i < SubkeySize; i++)
                    diff |= subkey[i] ^ data[SaltSize + i];
                return diff == 0;
            }
        }

    }
}
