#!/usr/bin/env bash
# Builds the solution, starts the stand-ins (curve web service, simulated instrument) and then
# the program from its output folder. SIM_MODEL (211, 340 or 372) and SIM_GPIB_ADDRESS choose the
# simulated instrument; NI4882_BUS moves the GPIB stand-in's bus off 127.0.0.1:7778.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build CurveHandler.sln -nologo -v q
export MONO_IOMAP=all
mono stubs/CurveWebService/bin/Debug/net48/CurveWebService.exe &
web=$!
mono stubs/InstrumentSimulator/bin/Debug/net48/InstrumentSimulator.exe "${SIM_MODEL:-372}" "${SIM_GPIB_ADDRESS:-12}" &
sim=$!
trap 'kill $web $sim 2>/dev/null' EXIT
sleep 1
cd CurveHandler.Windows/bin/Debug/net48
mono CurveHandler.Windows.exe
