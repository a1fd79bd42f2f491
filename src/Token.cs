/*
 * Pairs a token type with its text. The constructor sets both, and neither can be changed from
 * outside.
 */
using System;  

public class Token  
{  
    public string Value  
    {  
        get; private set;  
    }  
      
    public TokenType Type  
    {  
        get; private set;  
    }  
      
    public Token(TokenType type, string value)  
    {  
        Value = value;  
        Type = type;  
    }  
}
