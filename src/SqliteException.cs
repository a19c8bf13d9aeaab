/*
 * Defines an exception type that carries only a message string and adds no other data.
 */
using System;
public class SqliteException : Exception
{
    public SqliteException(string message) : base(message) { }
}
