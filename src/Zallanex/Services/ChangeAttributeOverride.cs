/*
 * Installs overrideProc as GameLogic's m_overrideAddAttr until Dispose, which resets it to null
 * rather than to any previous override.
 */
using System;

namespace Zallanex.Services {
    public class ChangeAttributeOverride : IDisposable {
        private GameLogic m_service;
        public ChangeAttributeOverride(GameLogic serv, Action<string, int, bool> overrideProc) {
            m_service = serv;
            m_service.m_overrideAddAttr = overrideProc;
        }
        public void Dispose() {
            m_service.m_overrideAddAttr = null;
        }
    }
}
