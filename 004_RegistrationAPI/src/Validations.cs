/*
 * Cleans and checks user-typed client names and email addresses, returning a normalized string or
 * throwing. Both methods drop whitespace anywhere in the input, keep only an allowed set of
 * characters, and throw ArgumentException on any other character. Each enforces its own length cap
 * on the cleaned result. Email letters are lowercased, while client text keeps its case.
 */
using System;
using System.Text;


namespace Registration.API
{
    
    public static class Validations
    {
        #region VALIDATE USER INPUT

        public static String ValidateClientInput(String Client)
        {
            
            // Null and empty input both throw ArgumentNullException.
            if (String.IsNullOrEmpty(Client)) throw new ArgumentNullException("Client");

            StringBuilder Result=new StringBuilder();
            // This starts true, so a leading dash is rejected: "-ab" throws.
            Boolean CanBeDash=true;

            foreach (Char letter in Client)
            {
                // Whitespace is skipped without resetting CanBeDash, so "a- -b" still counts as a
                // doubled dash.
                if(Char.IsWhiteSpace(letter)) continue;
                
                // Char.IsLetterOrDigit accepts Unicode letters and digits, not just ASCII.
                if (Char.IsLetterOrDigit(letter))
                {
                    Result.Append(letter);
                    
                    CanBeDash=false;
                }
                else
                {
                    // A dash is accepted only right after a letter or digit, so "a--b" throws, but
                    // a trailing dash as in "ab-" is kept.
                    if (letter=='-')
                    {
                        if (CanBeDash) throw new ArgumentException("DUPLICATED CHARACTER '" + letter + "' (0x04DAA350C18)", "Client");
                        
                        Result.Append(letter);
                        
                        CanBeDash=true;
                    }
                    else throw new ArgumentException("INVALID CHARACTER '" + letter + "' (0x04DAA333592)", "Client");
                }
            }

            // Input made only of whitespace reaches here empty and is reported as null.
            if (Result.Length == 0) throw new ArgumentNullException("Client");

            // The cap is checked on the cleaned text, so " ab-c " counts as 4 characters.
            if (Result.Length > 63) throw new ArgumentOutOfRangeException("Client", "VALUE EXCEED 63 CHARACTERS LIMIT (0x04DAE4B4827)");

            return Result.ToString();
        }
        
        public static String ValidateEmailInput(String Email)
        {
            
            if (String.IsNullOrEmpty(Email)) throw new ArgumentNullException("Email");

            StringBuilder Result=new StringBuilder();
            Boolean HasAtSymbol=false;

            foreach (Char letter in Email)
            {
                if(Char.IsWhiteSpace(letter)) continue;
                
                
                // "A.B@X" becomes "a.b@x".
                if (Char.IsLetter(letter)) Result.Append(Char.ToLower(letter));
                
                else if (Char.IsDigit(letter)) Result.Append(letter);
                
                else switch (letter)
                {
                    // Only one '@' is allowed. A second one throws, wherever it appears.
                    case '@':
                        if (HasAtSymbol) throw new ArgumentException("DUPLICATED CHARACTER '" + letter + "' (0x04D0E71C5E7)", "Email");
                        
                        Result.Append(letter);
                        HasAtSymbol=true;
                        
                        break;
                    
                    // These symbols share one branch and are copied unchanged.
                    case '#':
                    
                    case '$':
                    
                    case '%':
                    
                    case '+':
                    
                    case '-':
                    
                    case '.':
                    
                    case '^':
                    
                    case '_':
                    
                    case '=':
                        
                        Result.Append(letter);
                        
                        break;
                        
                    default: throw new ArgumentException("INVALID CHARACTER '" + letter + "' (0x04D0E71D21C)", "Email");
                }
                
                // Once the result passes 255 characters, the rest of the input is not scanned, so
                // invalid characters after that point are never reported.
                if (Result.Length>255) break;
            }

            // This runs before the length check, so an overlong address whose scanned part has no
            // '@' reports the missing '@' instead of the length.
            if(!HasAtSymbol) throw new ArgumentException("MISSING CHARACTER '@' (0x04D0EB45600)", "Email");

            if (Result.Length > 255) throw new ArgumentOutOfRangeException("Email", "VALUE EXCEED 255 CHARACTERS LIMIT (0x04DAE4CE915)");

            return Result.ToString();
        }
        
        #endregion
    }
    
}
