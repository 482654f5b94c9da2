// The classes of namespace SOLMERENRoster (zo.cs, CostGraph, ServiceLocator, ...) serve the global code too.
global using SOLMERENRoster;
