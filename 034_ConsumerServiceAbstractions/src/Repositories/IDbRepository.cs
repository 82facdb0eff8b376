/*
 * Extends the plain IRepository, not an entity-typed base, to read the server's DateTime, Version
 * and mode string.
 */
using System;
using Consumer.Abstractions.Data.V2.Repositories;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IDbRepository : IRepository
    {
        DateTime ObterDataHoraServidor();
        Version ObterVersaoServidor();
        string ObterServerMode();
    }
}
