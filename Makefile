STUBS = stubs/libRelay_Control_USB_Lib.so stubs/libpty_tiocm.so
DEMO = Demo/bin/Debug/net48/Demo.exe
RELAY_CONTROL = Relay_Control/bin/Debug/net48/Relay_Control.exe
ROLE_TEST = Role_Test/bin/Debug/net48/Role_Test.exe
BOARDS = 0x16C0:0x05DF:0x0100:Vendor A:Relay16:SN-0001;0x16C0:0x05DF:0x0200:Vendor B:Relay8:SN-0002
CMD = ON1
PORT = /tmp/relay-board

build: $(STUBS)
	dotnet build RelayControl.sln

stubs/libRelay_Control_USB_Lib.so: stubs/Relay_Control_USB_Lib.c
	gcc -Wall -shared -fPIC -o $@ $<

stubs/libpty_tiocm.so: stubs/pty_tiocm.c
	gcc -Wall -shared -fPIC -o $@ $< -ldl

test: build
	LD_LIBRARY_PATH=$(CURDIR)/stubs xvfb-run -a dotnet test RelayControl.sln --no-build

demo: build
	LD_LIBRARY_PATH=$(CURDIR)/stubs RELAY_USB_BOARDS='$(BOARDS)' mono $(DEMO)

relay-control: build
	socat -u PTY,link=$(PORT),raw,echo=0 STDOUT > $(PORT).out & \
	while [ ! -e $(PORT) ]; do sleep 0.1; done; \
	LD_PRELOAD=$(CURDIR)/stubs/libpty_tiocm.so mono $(RELAY_CONTROL) '$(CMD)' $(PORT); \
	sleep 0.2; kill $$!; echo "The board received: $$(cat -v $(PORT).out)"

role-test: build
	sed -i 's/"192.168.1.14"/"127.0.0.1"/' $(ROLE_TEST).config
	socat -u TCP-LISTEN:5000,bind=127.0.0.1,reuseaddr,fork STDOUT & \
	mono $(ROLE_TEST); kill $$!

.PHONY: build test demo relay-control role-test
